using System;
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// A statistic over the games between two players: when it was first recorded and how many
    /// games it covers. Subclasses add their values from tag 101.
    /// </summary>
    [ProtoContract]
    public class PvPCustomStatDto
    {
        [ProtoMember(1)]
        public DateTime? CreationDate { get; set; }

        [ProtoMember(2)]
        public long TotalPlayed { get; set; }
    }
}
