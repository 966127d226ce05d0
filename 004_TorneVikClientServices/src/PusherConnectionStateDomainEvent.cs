/*
 * A domain event carrying one Pusher connection state, set when it is constructed.
 */
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    public class PusherConnectionStateDomainEvent : IDomainEvent
    {
        public PusherConnectionStateDomainEvent(ConnectionState state)
        {
            State = state;
        }

        public ConnectionState State { get; }
    }
}
