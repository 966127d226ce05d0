/*
 * Backs a daily-goal award cell. It re-raises its bindings whenever the awards manager reports an
 * Awards change, and claims its achievement at most once. It also reports progress toward the goal
 * as a fraction. The change handler is attached in Start and detached in OnDestroy.
 */
using UnityEngine;
using TorneVik.Common;
using RentaFen;
using Dice.Client;
using TorneVik.Client.Services;

public class DailyGoalCellViewModel : AwardsCellViewModel
{
    public DailyGoalCellViewModel()
    {

    }

    protected override void Start()
    {
        base.Start();

        CommonServiceFactory.GetService<AwardsManager>().OnPropertyChanged += OnAwardsPropertyChanged;
    }

    private void OnAwardsPropertyChanged(string propertyName)
    {
        if (propertyName == "Awards")
        {
            RaisePropertyChanged();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        CommonServiceFactory.GetService<AwardsManager>().OnPropertyChanged -= OnAwardsPropertyChanged;
    }

    public override void ClaimAward()
    {
        // The hasClaimed flag blocks a second claim. It is set before Claimable is raised, so
        // bindings see the cell as no longer claimable.
        if (Achievement != null && !hasClaimed)
		{
			LogClaimAnalytics();
            RaiseTrigger("ClaimAward");

            hasClaimed = true;
            RaisePropertyChanged("Claimable", Claimable);
            DomainEvents.Raise(new AchievementClaimedEvent() { RewardKey = Achievement.RewardCommodityKey });
            CommonServiceFactory.GetService<AwardsManager>().RecordAchievementCompletion(Achievement);
        }
    }

	public float DailyGoalProgress
	{
		get
		{
            // A zero MetricQuantity returns 0 instead of dividing. Casting to float before
            // dividing keeps the fraction, so progress 2 of quantity 5 gives 0.4.
            if (Achievement != null && Achievement.MetricQuantity != 0)
			{
                float progress = (float)Achievement.MetricProgress;
                progress /= Achievement.MetricQuantity;
                return progress;
            }

            return 0;
        }
    }
}
