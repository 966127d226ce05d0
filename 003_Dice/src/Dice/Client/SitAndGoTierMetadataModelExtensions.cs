/*
 * Returns the quantity of the first reward in the first rank-reward entry. Returns 0 when there is
 * no rank entry, when that entry's Rewards is null, or when its Rewards list is empty.
 */
using TorneVik.Common;

namespace Dice.Client
{
    public static class SitAndGoTierMetadataModelExtensions
    {
        public static int GetGrandPrizeQuantity(this SitAndGoTierMetadataModel model)
        {
            if (model.RankRewards.Count > 0)
            {
                if (model.RankRewards[0].Rewards == null)
                    return 0;
                if (model.RankRewards[0].Rewards.Count > 0)
                    return model.RankRewards[0].Rewards[0].Quantity;
            }
            return 0;
        }
    }
}
