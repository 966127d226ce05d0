/*
 * Statistics sent with a suggestion; AverageScore is null when not given.
 */
using ProtoBuf;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public class SuggestedUserStatsDto
    {
        [ProtoMember(1)]
        public int? AverageScore { get; set; }
    }
}
