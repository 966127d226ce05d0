/*
 * Protobuf message with a player's optional high score and three award-level scores.
 */
using ProtoBuf;

namespace TorneVik.Common
{
    [ProtoContract]
    public class StandingsResponse
    {
        /// <summary>
        /// Nullable, unlike the other scores, so absence can differ from zero.
        /// </summary>
        [ProtoMember(1)]
        public long? PlayerHighScore { get; set; }
        [ProtoMember(2)]
        public long GrandPrizeScore { get; set; }
        [ProtoMember(3)]
        public long PlaceScore { get; set; }
        [ProtoMember(4)]
        public long HonorableMentionScore { get; set; }
    }
}
