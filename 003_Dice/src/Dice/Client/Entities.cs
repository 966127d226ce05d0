/*
 * Raises DomainEntityReceivedEvent for an entity of type T through DomainEvents.
 */
using TorneVik.Client.Services;

namespace Dice.Client
{
    public static class Entities<T> where T : new()
    {
        /// <summary>
        /// One event object per closed T is reused, so a handler that keeps the event sees Entity
        /// overwritten by the next raise.
        /// </summary>
        private static readonly DomainEntityReceivedEvent<T> _event = new DomainEntityReceivedEvent<T>();
        public static void RaiseEntityChanged(T entity)
        {
            _event.Entity = entity;
            DomainEvents.Raise(_event);
        }
    }
}
