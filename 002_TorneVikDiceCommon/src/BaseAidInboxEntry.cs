using ProtoBuf;
using TorneVik.Common;
using TorneVik.Common.Presence;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// A friend in the aid inbox and what helping them gives; subclasses add how the friend is
    /// reached, numbered from 101.
    /// </summary>
    [ProtoContract]
    public class BaseAidInboxEntry
    {
        [ProtoMember(1)]
        public string FacebookRequestId { get; set; }

        [ProtoMember(2)]
        public FacebookRequestType Type { get; set; }

        [ProtoMember(3)]
        public string FriendName { get; set; }

        [ProtoMember(4)]
        public string FriendImage { get; set; }

        [ProtoMember(5)]
        public CommodityCredit CommodityCredit { get; set; }

        [ProtoMember(6)]
        public EquippedVanityItems EquippedVanityItems { get; set; }

        [ProtoMember(7)]
        public PresenceDto Presence { get; set; }
    }
}
