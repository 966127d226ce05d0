/*
 * Typed domain event handler; because T is contravariant, a handler for a base event type can
 * stand in for a handler of a derived event type.
 */
namespace TorneVik.Common
{
  public interface IDomainEventHandler<in T> : IDomainEventHandler where T : IDomainEvent
  {
    void Handle(T evt);
  }
}
