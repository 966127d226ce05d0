using TorneVik.Common;

/// <summary>
/// A community event reward reached on the personal goal, shown under the event's name.
/// </summary>
public class EventRewardToast : Toast
{
	public EventRewardToast(CommunityEventModel communityEvent, RewardModel reward)
		: base(ToastType.Reward)
	{
		Title = communityEvent.Name;
		PrizeCount = reward.Quantity;
		PrizeTexture = CommonServiceFactory.GetService<StaticImages>().CommodityImageSprite(reward.CommodityKey);
	}
}
