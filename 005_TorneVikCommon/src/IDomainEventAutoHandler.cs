namespace TorneVik.Common
{
    /// <summary>
    /// A domain event handler that DomainEvents creates and registers by itself.
    /// </summary>
    public interface IDomainEventAutoHandler<in T> : IDomainEventHandler<T> where T : IDomainEvent
    {
    }
}
