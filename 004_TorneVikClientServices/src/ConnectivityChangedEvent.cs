using TorneVik.Common;

namespace TorneVik.Client.Services
{
    /// <summary>
    /// Raised when requests start failing for lack of a connection, or work again.
    /// </summary>
    public class ConnectivityChangedEvent : IDomainEvent
    {
        public bool IsOnline { get; set; }
    }
}
