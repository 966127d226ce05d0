/*
 * Holds end-of-game reward settings and results as a protobuf contract, so the member numbers, not
 * the property names, identify each value in serialized data. The constructor sets defaults.
 * PopulateEndGameReward then turns a game's points and win flag into EndGameReward, stores the
 * scratchers and sums the threshold rewards the score reached. SetScratchersInfo zeroes every
 * reward parameter and keeps only the scratchers.
 */
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;

namespace TorneVik.Common
{
    [ProtoContract]
    public class EndGameRewardContext
    {
        /// <summary>
        /// The defaults give 10 of the DiamondDice commodity per 50 points with no win bonus, but
        /// keep the reward off until PopulateEndGameReward enables it.
        /// </summary>
        public EndGameRewardContext()
        {
            this.Threshold = 50;
            this.Multiplier = 1;
            this.WinningBonus = 0;
            this.RewardAmount = 10;
            this.EndGameReward = 0;
            this.CommodityKey = "DiamondDice";
            this.EndGameRewardEnabled = false;
        }

        [ProtoMember(1)]
        public int Threshold { get; set; }

        [ProtoMember(2)]
        public int WinningBonus { get; set; }

        [ProtoMember(3)]
        public int Multiplier { get; set; }

        [ProtoMember(4)]
        public string CommodityKey { get; set; }

        [ProtoMember(5)]
        public int RewardAmount { get; set; }

        [ProtoMember(6)]
        public int EndGameReward { get; set; }

        [ProtoMember(7)]
        public InventoryAdjustmentDto Scratchers { get; set; }

        [ProtoMember(8)]
        public bool EndGameRewardEnabled { get; set; }

        [ProtoMember(10)]
        public InventoryAdjustmentDto PvPAdditionalRewards { get; set; }

        public void PopulateEndGameReward(int points, bool playerWon, InventoryAdjustmentDto scratchers, Dictionary<int, InventoryAdjustmentDto> thresholdRewards, bool enabled)
        {
            this.EndGameRewardEnabled = enabled;
            if (enabled)
            {
                // Integer division drops partial thresholds: 149 points at threshold 50, amount
                // 10, multiplier 1 gives 20, plus WinningBonus on a win. A Threshold of zero
                // counts no thresholds, including after SetScratchersInfo.
                this.EndGameReward = (((this.Threshold == 0 ? 0 : points / this.Threshold)) * this.RewardAmount) * this.Multiplier + (playerWon ? this.WinningBonus : 0);
                this.Scratchers = scratchers;
                this.PvPAdditionalRewards = this.CalculateThresholdRewards(thresholdRewards, points);
            }
            else
            {
                // The disabled branch clears EndGameReward and Scratchers but leaves
                // PvPAdditionalRewards as it was.
                this.EndGameReward = 0;
                this.Scratchers = null;
            }
            
        }

        /// <summary>
        /// Sums quantities per commodity key over every entry whose key is at or below the score.
        /// With {100: Gold 5, 200: Gold 3 and Gem 1}, a score of 150 gives Gold 5, and a score of
        /// 250 gives Gold 8 and Gem 1. A null dictionary gives null, and a score that reaches no
        /// entry gives an empty, non-null list.
        /// </summary>
        private InventoryAdjustmentDto CalculateThresholdRewards(Dictionary<int, InventoryAdjustmentDto> thresholdRewards, int score)
        {
            if (thresholdRewards == null) return null;
            Dictionary<string, int> rewardDict = new Dictionary<string, int>();
            foreach (KeyValuePair<int, InventoryAdjustmentDto> rewards in thresholdRewards)
            {
                if (score >= rewards.Key && rewards.Value.Adjustments != null)
                {
                    rewards.Value.Adjustments.ForEach(adj =>
                        {
                            if (!rewardDict.ContainsKey(adj.CommodityKey))
                            {
                                rewardDict.Add(adj.CommodityKey, adj.Quantity);
                            }
                            else
                            {
                                rewardDict[adj.CommodityKey] += adj.Quantity;
                            }
                        });
                }
            }
            InventoryAdjustmentDto returnVal = new InventoryAdjustmentDto();
            returnVal.Adjustments = (from r in rewardDict
                                     select new LineItemAdjustmentDto()
                                     {
                                         CommodityKey = r.Key,
                                         Quantity = r.Value
                                     }).ToList();
            return returnVal;
        }

        public void SetScratchersInfo(InventoryAdjustmentDto scratchers)
        {
            //Turn off diamond award
            this.EndGameRewardEnabled = false;
            // Because WinningBonus and Multiplier are zeroed as well, a later enabled
            // PopulateEndGameReward stays at zero even for a win. CommodityKey is left unchanged.
            this.Threshold = 0;
            this.Multiplier = 0;
            this.WinningBonus = 0;
            this.RewardAmount = 0;
            this.EndGameReward = 0;

            this.Scratchers = scratchers;
        }

    }
}
