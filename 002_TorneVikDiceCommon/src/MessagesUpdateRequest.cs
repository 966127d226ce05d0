using System;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// Marks a game's chat as read up to Cutoff, leaving UnreadCount messages unread.
    /// </summary>
    [ProtoContract]
    public class MessagesUpdateRequest : Request
    {
        [ProtoMember(1)]
        public string GameId { get; set; }

        [ProtoMember(2)]
        public int RecipientId { get; set; }

        [ProtoMember(3)]
        public DateTime Cutoff { get; set; }

        [ProtoMember(4)]
        public int? UnreadCount { get; set; }
    }
}
