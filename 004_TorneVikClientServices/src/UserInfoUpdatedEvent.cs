using TorneVik.Common;

namespace TorneVik.Client.Services
{
    /// <summary>
    /// Raised after the cached user was changed and written back.
    /// </summary>
    public class UserInfoUpdatedEvent : IDomainEvent
    {
        public UserInfoUpdatedEvent(DeviceUserDto user)
        {
            User = user;
        }

        public DeviceUserDto User { get; }
    }
}
