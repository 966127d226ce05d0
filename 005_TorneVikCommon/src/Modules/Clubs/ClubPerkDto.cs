/*
 * Describes one club perk as ClubLevelDto lists it: an id, display name, description and icon, a
 * PerkKey with its Quantity, and a ClubPerkFlags value. All of these travel as protobuf members
 * under the numbered tags.
 */
using TorneVik.Common.Enums;

namespace TorneVik.Common.Modules.Clubs
{
    [ProtoBuf.ProtoContract]
    public class ClubPerkDto
    {
        [ProtoBuf.ProtoMember(1)]
        public string Id { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public string Name { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public string Description { get; set; }
        [ProtoBuf.ProtoMember(4)]
        public ClubPerkFlags Flags { get; set; }
        [ProtoBuf.ProtoMember(5)]
        public string Icon { get; set; }
        [ProtoBuf.ProtoMember(6)]
        public string PerkKey { get; set; }
        [ProtoBuf.ProtoMember(7)]
        public int Quantity { get; set; }
    }
}
