using System.Collections.Generic;
using TorneVik.Common.Enums;
using ProtoBuf;

namespace TorneVik.Common.Modules.Clubs
{
    /// <summary>
    /// Changes the membership of the given users in a club.
    /// </summary>
    [ProtoContract]
    public class UpdateClubMembershipRequest
    {
        [ProtoMember(1)]
        public ClubMembershipUpdates Action { get; set; }

        [ProtoMember(2)]
        public List<int> UserIds { get; set; }

        [ProtoMember(3)]
        public int? NewLeaderId { get; set; }
    }
}
