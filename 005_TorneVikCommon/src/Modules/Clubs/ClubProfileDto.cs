using TorneVik.Common.Enums;
using ProtoBuf;

namespace TorneVik.Common.Modules.Clubs
{
    /// <summary>
    /// A club as one of its members sees it, with the member's role.
    /// </summary>
    [ProtoContract]
    public class ClubProfileDto
    {
        [ProtoMember(1)]
        public string Id { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public ClubTypes Type { get; set; }

        [ProtoMember(4)]
        public string Image { get; set; }

        [ProtoMember(5)]
        public ClubMembershipRoles Role { get; set; }
    }
}
