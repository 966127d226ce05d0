using TorneVik.Common;

/// <summary>
/// Event currency won in a game for a community event.
/// </summary>
public class EventCurrencyEarnedToast : Toast
{
	public EventCurrencyEarnedToast(CommunityEventModel communityEvent, RewardModel reward)
		: base(ToastType.Reward)
	{
		Title = communityEvent.Name;
		PrizeCount = reward.Quantity;
		PrizeTexture = CommonServiceFactory.GetService<StaticImages>().CommodityImageSprite(reward.CommodityKey);
	}
}
