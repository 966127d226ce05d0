/*
 * Describes one club member by user id, with the member's role, the time they joined and the club
 * points recorded for them.
 */
using System;
using TorneVik.Common.Enums;

namespace TorneVik.Common.Modules.Clubs
{
    [ProtoBuf.ProtoContract]
    public class ClubMemberDto
    {
        [ProtoBuf.ProtoMember(1)]
        public int UserId { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public ClubMembershipRoles Role { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public DateTime Joined { get; set; }
        [ProtoBuf.ProtoMember(4)]
        public int ClubPoints { get; set; }
    }
}
