/*
 * Data-free domain event; its type alone signals a social authentication change.
 */
using TorneVik.Common;

namespace Dice.Client
{
    public class SocialAuthChangedEvent : IDomainEvent
    {
    }
}
