using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// The game won by the widest margin, and its scores.
    /// </summary>
    [ProtoContract]
    public class BiggestBlowoutStatDto : PvPCustomStatDto
    {
        [ProtoMember(101)]
        public int Month { get; set; }

        [ProtoMember(102)]
        public int Score { get; set; }

        [ProtoMember(103)]
        public int OpponentScore { get; set; }
    }
}
