using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// The game decided by the narrowest margin, and its scores.
    /// </summary>
    [ProtoContract]
    public class ClosestGameStatDto : PvPCustomStatDto
    {
        [ProtoMember(101)]
        public int Score { get; set; }

        [ProtoMember(102)]
        public int OpponentScore { get; set; }
    }
}
