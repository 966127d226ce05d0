/*
 * Request that posts a chat message in a game, naming the sender and the recipient by player id.
 */
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public class MessageCreateRequest : Request
    {
        [ProtoMember(1)]
        public string GameId { get; set; }

        [ProtoMember(2)]
        public int SenderPlayerId { get; set; }

        [ProtoMember(3)]
        public int RecipientPlayerId { get; set; }

        [ProtoMember(4)]
        public string Message { get; set; }
    }
}
