using TorneVik.Common.Modules.ClubChat;
using ProtoBuf;

namespace TorneVik.Common.Modules.ClubChat.PusherEvents
{
    /// <summary>
    /// Raised when a club chat message arrives.
    /// </summary>
    [ProtoContract]
    public class ClubChatEvent
    {
        [ProtoMember(1)]
        public ClubChatDto ChatMessage { get; set; }
    }
}
