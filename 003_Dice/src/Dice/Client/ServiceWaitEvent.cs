using TorneVik.Common;

namespace Dice.Client
{
    /// <summary>
    /// Raised when something starts or stops waiting for a service to be registered, so the
    /// waiting overlay can show meanwhile.
    /// </summary>
    public class ServiceWaitEvent : IDomainEvent
    {
        public bool IsWaiting { get; set; }
    }
}
