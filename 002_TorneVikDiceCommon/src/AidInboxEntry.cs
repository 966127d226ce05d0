using ProtoBuf;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// An aid entry for a friend who already plays, reached by Facebook user id.
    /// </summary>
    [ProtoContract]
    public class AidInboxEntry : BaseAidInboxEntry
    {
        [ProtoMember(101)]
        public string FriendFacebookUserId { get; set; }
    }
}
