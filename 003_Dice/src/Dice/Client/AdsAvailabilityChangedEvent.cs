/*
 * Domain event with no fields; raising it carries only the event type itself.
 */
using TorneVik.Common;

namespace Dice.Client
{
    public class AdsAvailabilityChangedEvent : IDomainEvent
    {
        public AdsAvailabilityChangedEvent()
        {
        }
    }
}
