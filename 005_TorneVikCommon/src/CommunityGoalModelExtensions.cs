using System.Linq;

namespace TorneVik.Common
{
    public static class CommunityGoalModelExtensions
    {
        /// <summary>
        /// The highest tier the currency has reached, or null when it has reached none.
        /// </summary>
        public static CommunityTierModel GetLastPassed(this CommunityGoalModel goal, int currency)
        {
            return goal.Tiers.NullSafeEnumerable().LastOrDefault(tier => tier.EventCurrencyQuantity <= currency);
        }

        /// <summary>
        /// The first tier the currency has not reached, or null when it has reached them all.
        /// </summary>
        public static CommunityTierModel GetNext(this CommunityGoalModel goal, int currency)
        {
            return goal.Tiers.NullSafeEnumerable().FirstOrDefault(tier => tier.EventCurrencyQuantity > currency);
        }

        public static CommunityTierModel GetLastTier(this CommunityGoalModel goal)
        {
            return goal.Tiers.NullSafeEnumerable().LastOrDefault();
        }
    }
}
