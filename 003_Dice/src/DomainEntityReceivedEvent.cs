/*
 * Generic domain event carrying one received entity, raised by Entities<T>.
 */
using TorneVik.Common;

public class DomainEntityReceivedEvent<T> : IDomainEvent where T : new()
{
    public T Entity { get; set; }
}
