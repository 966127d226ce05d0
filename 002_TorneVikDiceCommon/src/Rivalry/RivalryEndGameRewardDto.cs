/*
 * Protobuf-net end-game reward that adds a RivalryDto under tag 1 to the members inherited from
 * BaseEndGameRewardDto.
 */
using System.Diagnostics;
using ProtoBuf;

namespace TorneVik.Dice.Common.Rivalry
{
	[ProtoContract]
	public class RivalryEndGameRewardDto : BaseEndGameRewardDto
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private RivalryDto _rivalry;

		[ProtoMember(1)]
		public RivalryDto Rivalry
		{
			get { return _rivalry; }
			set { _rivalry = value; }
		}
	}
}
