using TorneVik.Common;

namespace TorneVik.Client.Services
{
    /// <summary>
    /// Raised after the user and the disk cache were cleared.
    /// </summary>
    public class UserLoggedOutEvent : IDomainEvent
    {
    }
}
