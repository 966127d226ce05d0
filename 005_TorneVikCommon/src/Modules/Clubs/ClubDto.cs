/*
 * Describes one club for the client: its id, name, type and image, members with roles and points,
 * and club points, level and average member level. It also holds the club's image inventory, its
 * creation time and its member capacity.
 */
using System;
using System.Collections.Generic;
using TorneVik.Common.Enums;

namespace TorneVik.Common.Modules.Clubs
{
    [ProtoBuf.ProtoContract]
    public class ClubDto
    {
        [ProtoBuf.ProtoMember(1)]
        public string Id { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public string Name { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public ClubTypes Type { get; set; }
        /// <summary>
        /// An offset in whole minutes held as an int, so half-hour zones fit. For example, +05:30
        /// is 330 and -03:30 is -210.
        /// </summary>
        [ProtoBuf.ProtoMember(4)]
        public int TimeZoneDiffInMins { get; set; }
        [ProtoBuf.ProtoMember(5)]
        public string Image { get; set; }
        /// <summary>
        /// With no members the list arrives as null, because protobuf cannot tell an empty list
        /// from a missing one.
        /// </summary>
        [ProtoBuf.ProtoMember(6)]
        public List<ClubMemberDto> Members { get; set; }
        [ProtoBuf.ProtoMember(7)]
        public int ClubPoints { get; set; }
        [ProtoBuf.ProtoMember(8)]
        public int Level { get; set; }
        [ProtoBuf.ProtoMember(9)]
        public int AverageMemberLevel { get; set; }
        [ProtoBuf.ProtoMember(10)]
        public ClubInventoryDto Inventory { get; set; }
        [ProtoBuf.ProtoMember(11)]
        public DateTime CreatedOn { get; set; }
        [ProtoBuf.ProtoMember(12)]
        public int MembersCapacity { get; set; }
    }
}
