/*
 * Protobuf contract for one suggested opponent, covering identity, four picture sizes, last login,
 * why and how they were suggested, invite and social links, and live state such as presence,
 * stats, vanity items and rivalry. Each ProtoMember number is that property's wire tag, so numbers
 * must stay unchanged and unique for existing payloads to keep reading correctly.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;
using TorneVik.Common.Presence;
using TorneVik.Dice.Common.Rivalry;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// A player offered as an opponent, with how they were found and how to reach them.
    /// </summary>
    [ProtoContract]
    public class SuggestedUser
    {
        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public string PictureSmall { get; set; }

        [ProtoMember(4)]
        public string PictureMedium { get; set; }

        [ProtoMember(5)]
        public string PictureLarge { get; set; }

        [ProtoMember(6)]
        public string PictureExtraLarge { get; set; }

        /// <summary>
        /// Nullable, so a missing last login stays absent instead of reading as DateTime.MinValue.
        /// </summary>
        [ProtoMember(7)]
        public DateTime? LastLoginDate { get; set; }

        [ProtoMember(8)]
        public string DisplayName { get; set; }

        /// <summary>
        /// An unset value deserializes as 0, which is Friend, also named FBFriends.
        /// </summary>
        [ProtoMember(9)]
        public SuggestedUserType Type { get; set; }

        [ProtoMember(10)]
        public string FacebookUserId { get; set; }

        [ProtoMember(11)]
        public string FbSource { get; set; }

        [ProtoMember(12)]
        public string InviteToken { get; set; }

        [ProtoMember(13)]
        public bool Nearby { get; set; }

        /// <summary>
        /// Nullable, so having no offset is distinct from a zero offset.
        /// </summary>
        [ProtoMember(14)]
        public TimeSpan? UtcOffset { get; set; }

        [ProtoMember(15)]
        public int StarLevel { get; set; }

        [ProtoMember(16)]
        public EquippedVanityItems EquippedVanityItems { get; set; }

        [ProtoMember(17)]
        public List<UserBehaviorDto> Behaviors { get; set; }

        [ProtoMember(18)]
        public IncentiveModel[] Incentives { get; set; }

        [ProtoMember(19)]
        public PresenceDto Presence { get; set; }

        [ProtoMember(20)]
        public SuggestedUserStatsDto Stats { get; set; }

        [ProtoMember(21)]
        public RivalryDto Rivalry { get; set; }
    }
}
