/*
 * Holds a player as others see them: ids and names, picture, stars and levels, player type, vanity
 * items, behaviors and presence, each under a fixed protobuf tag.
 */
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common.Presence;

namespace TorneVik.Common
{
    /// <summary>
    /// Public profile of a user as other players see it.
    /// </summary>
    [ProtoContract]
    public class UserInfo
    {
        [ProtoMember(1)]
        public int UserId { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public string DisplayName { get; set; }

        [ProtoMember(4)]
        public UserPicture UserPicture { get; set; }

        [ProtoMember(5)]
        public int TotalStarsEarned { get; set; }

        [ProtoMember(6)]
        public int Level { get; set; }

        [ProtoMember(7)]
        public PlayerType PlayerType { get; set; }

        [ProtoMember(8)]
        public int StarLevel { get; set; }

        [ProtoMember(9)]
        public EquippedVanityItems EquippedVanityItems { get; set; }

        /// <summary>
        /// Null when the user has no behaviors, since protobuf sends nothing for an empty list.
        /// </summary>
        [ProtoMember(10)]
        public List<UserBehaviorDto> Behaviors { get; set; }

        /// <summary>
        /// Null when no presence is sent; check it before use.
        /// </summary>
        [ProtoMember(11)]
        public PresenceDto Presence { get; set; }
    }
}
