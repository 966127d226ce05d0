/*
 * Adds an optional decimal cap to a protobuf-serialized tournament commodity.
 */
using ProtoBuf;

namespace TorneVik.Common
{
    [ProtoContract]
	public class CappedTournamentCommodity : TournamentCommodity
	{
		[ProtoMember(101)]
		public decimal? Cap { get; set; }
	}
}
