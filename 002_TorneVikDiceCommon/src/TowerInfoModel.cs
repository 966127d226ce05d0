/*
 * Pairs a tower with its status in one protobuf message.
 */
using ProtoBuf;

namespace TorneVik.Dice.Common
{
	[ProtoContract]
	public class TowerInfoModel
	{
		[ProtoMember(1)]
		public TowerModel Tower { get; set; }
		[ProtoMember(2)]
		public TowerStatusModel Status { get; set; }
	}
}
