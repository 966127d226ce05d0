using ProtoBuf;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// A Facebook app request between two players, as the client reports it.
    /// </summary>
    [ProtoContract]
    public class FacebookClientRequest
    {
        [ProtoMember(1)]
        public string FacebookRequestId { get; set; }

        [ProtoMember(2)]
        public string RecipientFacebookUserId { get; set; }

        [ProtoMember(3)]
        public int SenderUserId { get; set; }

        [ProtoMember(4)]
        public string SenderFacebookUserId { get; set; }

        [ProtoMember(5)]
        public long? ActiveTimestamp { get; set; }

        [ProtoMember(6)]
        public long Timestamp { get; set; }
    }
}
