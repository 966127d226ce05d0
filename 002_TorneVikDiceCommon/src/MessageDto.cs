using System;
using ProtoBuf;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// One chat message in a game; system messages come from the game rather than a player.
    /// </summary>
    [ProtoContract]
    public class MessageDto
    {
        [ProtoMember(1)]
        public long MessageId { get; set; }

        [ProtoMember(2)]
        public int FromPlayerId { get; set; }

        [ProtoMember(3)]
        public bool IsSystem { get; set; }

        [ProtoMember(4)]
        public string Text { get; set; }

        [ProtoMember(5)]
        public DateTime CreatedDate { get; set; }

        [ProtoMember(6)]
        public int ToPlayerId { get; set; }
    }
}
