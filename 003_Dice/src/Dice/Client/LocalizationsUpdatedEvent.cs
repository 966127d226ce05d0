/*
 * Empty domain event; its type alone tells handlers that localizations were updated.
 */
using TorneVik.Common;

namespace Dice.Client
{
    public class LocalizationsUpdatedEvent : IDomainEvent
    {
        public LocalizationsUpdatedEvent()
        {
        }
    }
}
