using TorneVik.Common;

namespace TorneVik.Client.Services
{
    /// <summary>
    /// Raised once a session was applied; IsNewUser is true on the user's first login to the game.
    /// </summary>
    public class UserLoggedInEvent : IDomainEvent
    {
        public UserLoggedInEvent(DeviceUserDto user, bool isNewUser, InventoryAdjustmentDto facebookConnectIncentives)
        {
            User = user;
            IsNewUser = isNewUser;
            FacebookConnectIncentives = facebookConnectIncentives;
        }

        public DeviceUserDto User { get; }

        public bool IsNewUser { get; }

        public InventoryAdjustmentDto FacebookConnectIncentives { get; }
    }
}
