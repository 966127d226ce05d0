/*
 * Protobuf summary holding the unread message count and the last unread message as a string.
 */
using ProtoBuf;

namespace TorneVik.Dice.Common.Messaging
{
    [ProtoContract]
    public class UnreadMessageSummaryDto
    {
        [ProtoMember(1)]
        public int UnreadCount { get; set; }

        [ProtoMember(2)]
        public string LastUnreadMessage { get; set; }
    }
}
