using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// A range of scores from Min to Max.
    /// </summary>
    [ProtoContract]
    public class ScoreRange
    {
        [ProtoMember(1)]
        public int Min { get; set; }

        [ProtoMember(2)]
        public int Max { get; set; }
    }
}
