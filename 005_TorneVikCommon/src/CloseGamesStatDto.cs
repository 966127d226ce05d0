using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// How many of the games were close.
    /// </summary>
    [ProtoContract]
    public class CloseGamesStatDto : PvPCustomStatDto
    {
        [ProtoMember(101)]
        public long Count { get; set; }
    }
}
