/*
 * Describes one club level: its number, a description, the club points tied to it and the perks it
 * grants, each a ClubPerkDto.
 */
using System.Collections.Generic;

namespace TorneVik.Common.Modules.Clubs
{
    [ProtoBuf.ProtoContract]
    public class ClubLevelDto
    {
        [ProtoBuf.ProtoMember(1)]
        public int Level { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public string Description { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public int ClubPoints { get; set; }
        [ProtoBuf.ProtoMember(4)]
        public List<ClubPerkDto> Perks { get; set; }
    }
}
