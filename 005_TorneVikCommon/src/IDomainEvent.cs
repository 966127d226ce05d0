namespace TorneVik.Common
{
    /// <summary>
    /// Marks a class as an event raised through DomainEvents.
    /// </summary>
    public interface IDomainEvent
    {
    }
}
