/*
 * Domain event raised when a game's chat messages change, carrying that game's id.
 */
using TorneVik.Common;

namespace Dice.Client
{
    public class ChatMessagesReceivedEvent : IDomainEvent
    {
        public string GameId { get; set; }
    }
}
