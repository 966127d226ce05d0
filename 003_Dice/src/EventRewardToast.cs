using TorneVik.Common;

/// <summary>
/// A community event reward reached on the personal goal, shown under the event's name, as event
/// currency earned in a game is.
/// </summary>
public class EventRewardToast : EventCurrencyEarnedToast
{
	public EventRewardToast(CommunityEventModel communityEvent, RewardModel reward)
		: base(communityEvent, reward)
	{
	}
}
