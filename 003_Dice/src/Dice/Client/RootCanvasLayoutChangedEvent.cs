/*
 * Domain event without payload, signalling a root canvas layout change.
 */
using Dice.Client;
using TorneVik.Common;

namespace Dice.Client
{
    public class RootCanvasLayoutChangedEvent : IDomainEvent
    {
    }
}
