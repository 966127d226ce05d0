/*
 * Domain event for an earned goal; Context is always the fixed string "WeeklyChallenge".
 */
using TorneVik.Common;

public class WeeklyChallengeGoalEarnedEvent: IDomainEvent
{
    public string RewardTier { get; set; }
    public string Context { get { return "WeeklyChallenge"; } }
    public string FeaturedItemCommodityKey { get; set; }
}
