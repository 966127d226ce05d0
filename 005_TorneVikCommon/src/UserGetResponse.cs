/*
 * Returns the signed-in user's id, names and email, the bonus roll count, and the two flags that
 * UserUpdateRequest can also change. The flags use different tag numbers in the two messages.
 */
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// The signed-in user's profile and settings.
    /// </summary>
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class UserGetResponse
    {
        [ProtoMember(1)]
        public int UserId { get; set; }

        [ProtoMember(2)]
        public string DisplayName { get; set; }

        [ProtoMember(3)]
        public string Email { get; set; }

        [ProtoMember(4)]
        public int BonusRollCount { get; set; }

        [ProtoMember(5)]
        public bool PromotedBuddiesEnabled { get; set; }

        [ProtoMember(6)]
        public bool PresenceEnabled { get; set; }
    }
}
