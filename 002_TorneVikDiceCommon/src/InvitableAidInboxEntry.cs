using ProtoBuf;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// An aid entry for a friend who does not play yet, reached by an invite token.
    /// </summary>
    [ProtoContract]
    public class InvitableAidInboxEntry : BaseAidInboxEntry
    {
        [ProtoMember(101)]
        public string FriendFacebookInviteToken { get; set; }
    }
}
