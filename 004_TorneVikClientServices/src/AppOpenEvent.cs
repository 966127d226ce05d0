using TorneVik.Common;

namespace TorneVik.Client.Services
{
    /// <summary>
    /// Raised after the server accepted the device open for the logged-in user.
    /// </summary>
    public class AppOpenEvent : IDomainEvent
    {
        public AppOpenEvent(OpenResponse response)
        {
            Response = response;
        }

        public OpenResponse Response { get; }
    }
}
