using System.Collections.Generic;
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    /// <summary>
    /// Carries the inventory adjustments granted for connecting Facebook to an existing user.
    /// </summary>
    public class UserReceivedFacebookConnectAwardsEvent : IDomainEvent
    {
        public UserReceivedFacebookConnectAwardsEvent(List<LineItemAdjustmentDto> adjustments)
        {
            Adjustments = adjustments;
        }

        public List<LineItemAdjustmentDto> Adjustments { get; }
    }
}
