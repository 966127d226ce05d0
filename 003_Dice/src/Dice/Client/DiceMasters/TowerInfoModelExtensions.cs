using System.Collections.Generic;
using System.Linq;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;
using UnityEngine;

namespace Dice.Client.DiceMasters
{
    public static class TowerInfoModelExtensions
    {
        /// <summary>
        /// Copies a freshly received tower into the instance already held, so everyone holding
        /// that instance sees the update.
        /// </summary>
        public static void Refresh(this TowerInfoModel received, TowerInfoModel existing)
        {
            existing.Tower = received.Tower;
            existing.Status = received.Status;
        }

        /// <summary>
        /// Running now: started, and not yet ended.
        /// </summary>
        public static bool IsActive(this TowerInfoModel tower)
        {
            var now = NetworkService.ApproximateServerTime;
            return tower.Tower != null && (tower.Tower.StartDate == null || tower.Tower.StartDate.Value <= now) && (tower.Tower.EndDate == null || now < tower.Tower.EndDate.Value);
        }

        /// <summary>
        /// The number of masters in the tower, over all tiers.
        /// </summary>
        public static int GetHeight(this TowerInfoModel tower)
        {
            return tower.Tower.Tiers.Sum(tier => tier.MasterChallenges.Length);
        }

        /// <summary>
        /// The masters up to and including the highest one defeated.
        /// </summary>
        public static int GetDefeatedMastersCount(this TowerInfoModel tower)
        {
            var highest = tower.Status == null ? null : tower.Status.HighestDefeatedChallenge;
            if (highest == null)
            {
                return 0;
            }
            return tower.Tower.Tiers.Take(highest.TierIndex).Sum(tier => tier.MasterChallenges.Length) + highest.MasterChallengeIndex + 1;
        }

        /// <summary>
        /// The master the player faces next, at the tower position of its status.
        /// </summary>
        public static MasterChallengeModel GetCurrentMaster(this TowerInfoModel tower)
        {
            return tower.Tower.Tiers[tower.Status.TierIndex].MasterChallenges[tower.Status.MasterChallengeIndex];
        }

        /// <summary>
        /// Towers that give chests for win streaks, on a schedule of reward cycles.
        /// </summary>
        public static bool HasDynamicRewards(this TowerInfoModel tower)
        {
            return tower.Tower != null && tower.Tower.DynamicChestRewards != null && tower.Tower.DynamicChestRewards.Count > 0;
        }

        /// <summary>
        /// The index of the reward cycle in force now: the first that has not run out.
        /// </summary>
        public static int GetRewardCycle(this TowerInfoModel tower)
        {
            var now = NetworkService.ApproximateServerTime;
            var index = tower.Tower.DynamicChestRewards.FindIndex(cycle => cycle.ValidUntil == null || now < cycle.ValidUntil.Value);
            return index < 0 ? tower.Tower.DynamicChestRewards.Count - 1 : index;
        }

        public static int GetStreakChestRank(this TowerInfoModel tower, int streak)
        {
            var reward = StreakReward(tower, streak);
            return reward == null ? 0 : reward.ChestRank;
        }

        public static List<RewardModel> GetRewardModelForStreak(this TowerInfoModel tower, int streak)
        {
            var reward = StreakReward(tower, streak);
            return reward == null ? null : reward.Rewards;
        }

        /// <summary>
        /// Streak rewards start at a streak of 1; longer streaks than the list keep its last entry.
        /// </summary>
        private static StreakChestRewardModel StreakReward(TowerInfoModel tower, int streak)
        {
            if (!tower.HasDynamicRewards())
            {
                return null;
            }
            var rewards = tower.Tower.DynamicChestRewards[tower.GetRewardCycle()].StreakRewards;
            return rewards == null || rewards.Count == 0 ? null : rewards[Mathf.Clamp(streak - 1, 0, rewards.Count - 1)];
        }
    }
}
