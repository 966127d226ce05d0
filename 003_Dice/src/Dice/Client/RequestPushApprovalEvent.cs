/*
 * Domain event carrying why push approval is requested and whether it is incentivized.
 */
using TorneVik.Common;

namespace Dice.Client
{
    public class RequestPushApprovalEvent : IDomainEvent
    {
        public string Reason { get; set; }

        public bool IsIncentivized { get; set; }
    }
}
