/*
 * Carries a user's picture in five sizes as protobuf-net contracts, and wraps that set in a domain
 * event so a picture change travels as one message.
 */
using ProtoBuf;

namespace TorneVik.Common
{
    [ProtoContract]
    [ProtobufGenericType(typeof (Response<>))]
    public class UserPicture
    {
        /// <summary>
        /// Field numbers 1 to 5 identify each size on the wire, so renumbering breaks existing
        /// data.
        /// </summary>
        [ProtoMember(1)]
        public string Small { get; set; }

        [ProtoMember(2)]
        public string Medium { get; set; }

        [ProtoMember(3)]
        public string Large { get; set; }

        [ProtoMember(4)]
        public string XLarge { get; set; }

        [ProtoMember(5)]
        public string XXLarge { get; set; }
    }

    [ProtoContract]
    [ServerEventData]
    public class UserPictureUpdatedEvent : IDomainEvent
    {
        [ProtoMember(1)]
        public UserPicture Pictures { get; set; }
    }
}
