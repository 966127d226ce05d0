/*
 * Adds integer minimum and maximum scores to a protobuf-serialized tournament commodity.
 */
using ProtoBuf;

namespace TorneVik.Common
{
	[ProtoContract]
	public class RangedTournamentCommodity : TournamentCommodity
	{
		[ProtoMember(101)]
		public int MinScore { get; set; }

		[ProtoMember(102)]
		public int MaxScore { get; set; }
	}
}
