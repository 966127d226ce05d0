using System;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// Asks for the chat between two players in a game, optionally only messages older than
    /// BeforeDate or newer than the message AfterId.
    /// </summary>
    [ProtoContract]
    public class MessageConversationRequest : Request
    {
        [ProtoMember(1)]
        public string GameId { get; set; }

        [ProtoMember(2)]
        public int SenderUserId { get; set; }

        [ProtoMember(3)]
        public int RecipientUserId { get; set; }

        [ProtoMember(4)]
        public DateTime? BeforeDate { get; set; }

        [ProtoMember(5)]
        public long? AfterId { get; set; }
    }
}
