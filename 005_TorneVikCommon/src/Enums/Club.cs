/*
 * Defines the protobuf contract enums for clubs: a club's visibility, a member's role, a join
 * request's state, the kind of membership change, and bit flags for perks. Every member takes its
 * position as its value, except in the flags enum.
 */
namespace TorneVik.Common.Enums
{
    [ProtoBuf.ProtoContract]
    public enum ClubTypes
    {
        [ProtoBuf.ProtoEnum]
        Public,
        
        [ProtoBuf.ProtoEnum]
        Private
    }

    [ProtoBuf.ProtoContract]
    public enum ClubMembershipRoles
    {
        [ProtoBuf.ProtoEnum]
        Member,
        
        [ProtoBuf.ProtoEnum]
        CoLeader,
        
        [ProtoBuf.ProtoEnum]
        Leader
    }

    [ProtoBuf.ProtoContract]
    public enum ClubRequestStatuses
    {
        [ProtoBuf.ProtoEnum]
        PendingApproval,

        [ProtoBuf.ProtoEnum]
        Approved,

        [ProtoBuf.ProtoEnum]
        Denied
    }

    [ProtoBuf.ProtoContract]
    public enum ClubMembershipUpdates
    {
        /// <summary>
        /// None is 0, so a default-initialized update value means no change.
        /// </summary>
        [ProtoBuf.ProtoEnum]
        None,
        
        [ProtoBuf.ProtoEnum]
        Promote,
        
        [ProtoBuf.ProtoEnum]
        Demote,

        [ProtoBuf.ProtoEnum]
        Remove
    }

    [ProtoBuf.ProtoContract]
    [System.Flags]
    public enum ClubPerkFlags
    {
        /// <summary>
        /// The bits combine, so a perk that is both persistent and a commodity has the value 3, and
        /// 0 means no bit is set.
        /// </summary>
        [ProtoBuf.ProtoEnum]
        None = 0,

        [ProtoBuf.ProtoEnum]
        Persistent = 1 << 0,

        [ProtoBuf.ProtoEnum]
        Commodity = 1 << 1
    }
}
