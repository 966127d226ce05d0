using TorneVik.Common;

namespace TorneVik.Client.Services
{
    /// <summary>
    /// Sees every raised event, and each handler it is handed to, before the handler runs.
    /// </summary>
    public interface IDomainEventObserver
    {
        void OnRaise(IDomainEvent evt);

        void OnHandle(IDomainEventHandler handler, IDomainEvent evt);
    }
}
