/*
 * Holds the event name that identifies a Pusher pong reply.
 */
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    class PongEvent
    {
        public const string EventName = "pusher:pong";
    }
}
