/*
 * Protobuf contract for one lobby friend entry: identity and pictures, play dates, wagering count
 * and invite flag, vanity items, level, tier unlock, Facebook friendship flag and bonus roll
 * count.
 */
using System;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// A friend shown in the wagering lobby, with how often and how recently the two have played.
    /// </summary>
    [ProtoContract]
    public class PvPWageringBuddy
    {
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

        /// <summary>
        /// Non-nullable, so an unset value reads as DateTime.MinValue, whereas
        /// LastPvPWageringPlayed is nullable and can hold no date at all.
        /// </summary>
        [ProtoMember(7)]
        public DateTime LastPlayed { get; set; }

        /// <summary>
        /// Like LastPlayed, it cannot be null and is DateTime.MinValue when unset.
        /// </summary>
        [ProtoMember(8)]
        public DateTime LastPlayedTogether { get; set; }

        [ProtoMember(9)]
        public PlayerType PlayerType { get; set; }

        /// <summary>
        /// The count of wagering games played, kept next to the nullable date of the last one.
        /// </summary>
        [ProtoMember(10)]
        public int PvPWageringGamesPlayed { get; set; }

        [ProtoMember(11)]
        public DateTime? LastPvPWageringPlayed { get; set; }

        [ProtoMember(12)]
        public bool PvPWageringInvitesEnabled { get; set; }

        [ProtoMember(13)]
        public EquippedVanityItems EquippedVanityItems { get; set; }

        [ProtoMember(14)]
        public int Level { get; set; }

        [ProtoMember(15)]
        public bool TierUnlocked { get; set; }

        [ProtoMember(16)]
        public bool IsFacebookFriend { get; set; }

        [ProtoMember(17)]
        public int BonusRollCount { get; set; }
    }
}
