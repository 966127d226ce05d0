namespace TorneVik.Common
{
    /// <summary>
    /// Marks a domain event handler; the events it handles are given by the
    /// IDomainEventHandler&lt;T&gt; interfaces it implements.
    /// </summary>
    public interface IDomainEventHandler
    {
    }
}
