/*
 * Buddy entry serialized with protobuf-net, carrying the buddy's profile, pictures in three sizes,
 * presence and play times.
 */
using System;
using ProtoBuf;
using TorneVik.Common.Presence;

namespace TorneVik.Common
{
    /// <summary>
    /// A buddy: a user the player has played with, and when they last played.
    /// </summary>
    [ProtoContract]
    public class BuddyListItem
    {
        /// <summary>
        /// Field numbers 1 to 13 are each property's identity on the wire; keep them unchanged when
        /// editing.
        /// </summary>
        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public string DisplayName { get; set; }

        [ProtoMember(4)]
        public string PictureUrlSmall { get; set; }

        [ProtoMember(5)]
        public string PictureUrlMedium { get; set; }

        [ProtoMember(6)]
        public string PictureUrlLarge { get; set; }

        [ProtoMember(7)]
        public int Level { get; set; }

        [ProtoMember(8)]
        public EquippedVanityItems EquippedVanityItems { get; set; }

        [ProtoMember(9)]
        public PresenceDto Presence { get; set; }

        [ProtoMember(10)]
        public PlayerType PlayerType { get; set; }

        /// <summary>
        /// LastPlayed and LastPlayedTogether are not nullable, so a missing value reads as
        /// DateTime.MinValue.
        /// </summary>
        [ProtoMember(11)]
        public DateTime LastPlayed { get; set; }

        [ProtoMember(12)]
        public DateTime LastPlayedTogether { get; set; }

        /// <summary>
        /// IsHidden stays false when the field is absent.
        /// </summary>
        [ProtoMember(13)]
        public bool IsHidden { get; set; }
    }
}
