/*
 * Carries profile and setting changes for one user. Most settings are nullable so that unset can
 * differ from false or zero.
 */
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// Changes the signed-in user's profile and settings; unset members are left as they are.
    /// </summary>
    [ProtoContract]
    public class UserUpdateRequest : Request
    {
        /// <summary>
        /// UserId is a plain int, so it is never absent; it reads as 0 when unset.
        /// </summary>
        [ProtoMember(1)]
        public int UserId { get; set; }

        /// <summary>
        /// For strings, null is not written to the wire at all, while an empty string is sent as a
        /// real value.
        /// </summary>
        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public string DisplayName { get; set; }

        [ProtoMember(4)]
        public string Password { get; set; }

        [ProtoMember(5)]
        public string Email { get; set; }

        [ProtoMember(6)]
        public string FacebookAccessToken { get; set; }

        /// <summary>
        /// A nullable member that is null writes nothing, so false and 0 are sent as real values.
        /// For example, PresenceEnabled = false turns presence off, while null leaves it alone.
        /// </summary>
        [ProtoMember(7)]
        public bool? FacebookTimelineEnabled { get; set; }

        [ProtoMember(8)]
        public bool? PromotedBuddiesEnabled { get; set; }

        [ProtoMember(9)]
        public bool? PresenceEnabled { get; set; }

        [ProtoMember(10)]
        public bool? PvPWageringInvitesEnabled { get; set; }

        [ProtoMember(11)]
        public int? OnboardingStep { get; set; }
    }
}
