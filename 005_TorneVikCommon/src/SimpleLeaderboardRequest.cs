/*
 * Paging options for a leaderboard query; the nullable fields let a value stay unset instead of
 * being sent as zero.
 */
using ProtoBuf;

namespace TorneVik.Common
{
    [ProtoContract]
    public class SimpleLeaderboardRequest
    {
        [ProtoMember(1)]
        public int? AroundUser { get; set; }
        [ProtoMember(2)]
        public long? Start { get; set; }
        [ProtoMember(3)]
        public int? PageSize { get; set; }
        [ProtoMember(4)]
        public bool IncludePlayers { get; set; }
    }
}
