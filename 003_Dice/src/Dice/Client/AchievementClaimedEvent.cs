/*
 * Domain event payload holding one settable string, RewardKey.
 */
using TorneVik.Common;

namespace Dice.Client
{
    public class AchievementClaimedEvent : IDomainEvent
    {
        public string RewardKey
        {
            get;
            set;
        }
    }
}
