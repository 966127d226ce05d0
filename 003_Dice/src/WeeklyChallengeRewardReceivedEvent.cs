/*
 * Domain event for a received prize box, with its tier, mega flag and milestone score; Context is
 * always the fixed string "WeeklyChallenge".
 */
using TorneVik.Common;
using TorneVik.Common.PrizeBoxes;

public class WeeklyChallengeRewardReceivedEvent: IDomainEvent
{
    public PrizeBoxDto PrizeBox { get; set; }

    public string RewardTier { get; set; }
    public string Context { get { return "WeeklyChallenge"; } }
    public bool IsMegaBox { get; set; }
    public int MilestoneScore { get; set; }
}
