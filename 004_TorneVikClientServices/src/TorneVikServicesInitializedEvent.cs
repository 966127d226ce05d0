using TorneVik.Common;

namespace TorneVik.Client.Services
{
    /// <summary>
    /// Raised when TorneVikServices.Initialize has restored the cached user.
    /// </summary>
    public class TorneVikServicesInitializedEvent : IDomainEvent
    {
    }
}
