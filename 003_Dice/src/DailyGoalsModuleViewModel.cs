/*
 * Drives the daily goals strip. It lists goals from the awards manager, padded with dummy cards up
 * to the slot count. It tracks the countdown to the chosen goal's end and moves a tooltip and
 * arrow over whichever goal card is tapped. OnEnable fetches the awards manager, subscribes to
 * award, claim and tap events, and starts Setup, which waits for awards to populate and then
 * selects a goal. OnDisable unsubscribes and stops the timer. Several getters have side effects,
 * notably DailyGoalsList, which can set ShouldShowDailyGoals.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TorneVik.Common;
using Dice.Client;
using RentaFen;
using TorneVik.Client.Services;
using System.Linq;

public class DailyGoalsModuleViewModel : ViewModel
{
    /// <summary>
    /// Also sets how many goals are requested and the padding target. A tapped goal whose index is
    /// at or beyond this count leaves the tooltip untouched.
    /// </summary>
    [Tooltip("The number of card slots to have in the daily goals module")]
    public int numDailyGoalsCardSlots = 3;
    IDomainEventHandler<AwardsUpdatedEvent> _awardsUpdateHandler;
    IDomainEventHandler<AchievementClaimedEvent> _achievementClaimedHandler;
    IDomainEventHandler<DailyGoalTappedEvent> _dailyGoalTappedHandler;
    bool _tooltipVisible;
    /// <summary>
    /// This is only one input to ShouldShowDailyGoals. The getter also requires populated awards
    /// and that the completion reward has not been awarded.
    /// </summary>
    bool _hasDailyGoals = false;
    AwardsManager _awardsManager;
    string _currentlyActiveDailyGoalDescription;

	public GameObject _goalsContainer;
    public RectTransform _tooltipTransform;
    public RectTransform _arrowTransform;
    /// <summary>
    /// When the chosen goal has no ValidTo, Setup sets this to the server time of that moment, and
    /// no timer is started.
    /// </summary>
    DateTime _dailyGoalEndDate;
    Coroutine _updateTimerCoroutine;

    public DailyGoalsModuleViewModel()
    {

    }

    /// <summary>
    /// This registration is what DailyGoalsDialogViewModel waits for before its getters return real
    /// data.
    /// </summary>
    protected virtual void OnLoaded()
    {
        CommonServiceFactory.Register<DailyGoalsModuleViewModel>(this);
    }

    // Use this for initialization
    protected override void Start()
    {
        base.Start();

        _hasDailyGoals = DailyGoalsList.Any();
        RaiseAllPropertiesChanged();
    }

    private void UpdateTooltip(DailyGoalTappedEvent evt)
    {
        // The work is deferred to a coroutine so layout settles before positions are measured.
        StartCoroutine(UpdateTooltipDeferred(evt));
    }

	private IEnumerator UpdateTooltipDeferred(DailyGoalTappedEvent evt)
	{
		// Wait a frame for everything to be made visible so that our calculations are correct
		yield return null;
		CurrentlyActiveDailyGoalDescription = evt.achievement.Description;
		
		var index = GetAchievementIndex(evt.achievement);
		var goalTransform = evt.transform;
		// A missing or destroyed card transform ends the coroutine, but the description has
		// already been updated by then.
		if (!goalTransform) yield break;
		
		// Update pivot of the tooltip so that it stays on the screen and moves based on where the tapped goal is
		if (index != -1 && index < numDailyGoalsCardSlots)
		{
			var pivot = 0.5f;
            // The pivot is the card's local x divided by this object's rect width. For example, x
            // 150 in a 600-wide rect gives 0.25, so the tooltip extends mostly to the right. The
            // 0.5 default is always overwritten.
            pivot = (goalTransform.localPosition.x / ((RectTransform)transform).rect.width);
			
			if (_arrowTransform != null)
			{
				// Only the world-space x follows the card; the arrow keeps its own y and z.
				_arrowTransform.position = new Vector3(goalTransform.position.x, _arrowTransform.position.y, _arrowTransform.position.z);
			}

			if (_tooltipTransform != null)
			{
                _tooltipTransform.pivot = new Vector2(pivot, _tooltipTransform.pivot.y);
			}
			
			// Make sure that all other cell packets are deselected, and select the appropriate one.
			if (_goalsContainer != null)
			{
				// Clearing every cell before selecting the tapped one leaves at most one selected.
				// The tapped transform must carry an AwardsCellViewModel.
				foreach (AwardsCellViewModel cell in _goalsContainer.GetComponentsInChildren<AwardsCellViewModel>())
				{
					cell.IsSelected = false;
				}
				evt.transform.GetComponent<AwardsCellViewModel>().IsSelected = true;
			}
		}
	}
	
	public bool ShouldShowDailyGoals
	{
		get
		{
            // Every part must hold, so this stays false while the manager is missing or awards are
            // still loading.
            return _hasDailyGoals && _awardsManager != null && _awardsManager.AwardsPopulated && !_awardsManager.HasAwardedDailyGoalsCompleted;
        }
        set
        {
            _hasDailyGoals = value;
            RaisePropertyChanged("ShouldShowDailyGoals", ShouldShowDailyGoals);
        }
	}

	public bool ShouldShowDailyGoalsCompleted
	{
		get
		{
            // A missing manager shows the completed state. Otherwise that state appears once
            // awards populate and either completion was awarded or there are no goals. This is not
            // the exact negation of ShouldShowDailyGoals: both are false while awards are still
            // loading.
            return _awardsManager == null || (_awardsManager.AwardsPopulated && (_awardsManager.HasAwardedDailyGoalsCompleted || !_hasDailyGoals));
		}
	}

	private int GetAchievementIndex(AchievementWithProgress achievement)
	{
		// A linear search by Id. It returns -1 when the achievement is not in the current list.
		List<AchievementWithProgress> achievementArray = DailyGoalsList.ToList();
		int retVal = -1;

		for (int i = 0; i < achievementArray.Count(); i++)
		{
			if (achievementArray[i].Id == achievement.Id)
			{
				retVal = i;
				break;
			}
		}
		return retVal;
	}

    protected override void OnEnable()
    {
        base.OnEnable();
        
        _awardsManager = CommonServiceFactory.GetService<AwardsManager>();
        // Assigning through the setter raises ShouldShowDailyGoals. The DailyGoalsList read may
        // already have set it false.
        ShouldShowDailyGoals = DailyGoalsList.Any();
        RaisePropertyChanged("DailyGoalsList", DailyGoalsList);

        _awardsUpdateHandler = TorneVik.Client.Services.DomainEvents.RegisterDomainEventHandler((AwardsUpdatedEvent evt) => {

            RaisePropertyChanged("DailyGoalsList", DailyGoalsList);
            ShouldShowDailyGoals = DailyGoalsList.Any();
            // Setup runs again on each awards update, which refreshes the timer, description and
            // selected card.
            StartCoroutine(Setup());
        });

        _achievementClaimedHandler = TorneVik.Client.Services.DomainEvents.RegisterDomainEventHandler((AchievementClaimedEvent evt) =>
        {
            RaisePropertyChanged("HasUnclaimedDailyGoals", HasUnclaimedDailyGoals);
            RaisePropertyChanged("UnclaimedDailyGoalsCount", UnclaimedDailyGoalsCount);
            RaisePropertyChanged("DailyGoalsList", DailyGoalsList);
        });

        _dailyGoalTappedHandler = TorneVik.Client.Services.DomainEvents.RegisterDomainEventHandler<DailyGoalTappedEvent>(UpdateTooltip);

        StartCoroutine(Setup());
    }

    protected void OnDisable()
    {
        TorneVik.Client.Services.DomainEvents.UnregisterDomainEventHandler(_awardsUpdateHandler);
        TorneVik.Client.Services.DomainEvents.UnregisterDomainEventHandler(_achievementClaimedHandler);
        TorneVik.Client.Services.DomainEvents.UnregisterDomainEventHandler(_dailyGoalTappedHandler);

        if (_updateTimerCoroutine != null)
        {
            StopCoroutine(_updateTimerCoroutine);
        }
    }

    IEnumerator Setup()
    {
		// Relies on OnEnable having assigned _awardsManager before starting this coroutine.
		yield return new WaitWhile(() => { return !_awardsManager.AwardsPopulated; });

        IEnumerable<AchievementWithProgress> dailyGoalsList = DailyGoalsList;
        RaisePropertyChanged("DailyGoalsList", dailyGoalsList);
        RaisePropertyChanged("HasUnclaimedDailyGoals", HasUnclaimedDailyGoals);
        RaisePropertyChanged("UnclaimedDailyGoalsCount", UnclaimedDailyGoalsCount);

		if (dailyGoalsList.Any())
		{
			var index = 0;
			// Dummies are appended at the end, so this finds the first real goal. It falls back to
			// index 0 when every card is a dummy.
			for (var i = 0; i < dailyGoalsList.Count(); i++)
			{
				if (!dailyGoalsList.ElementAt(i).GetIsDummy())
				{
					index = i;
					break;
				}
			}
			var dailyGoal = dailyGoalsList.ElementAt(index);

            // With no ValidTo, the end date becomes the current server time, so TimeRemaining
            // shows no time left.
            _dailyGoalEndDate = NetworkService.ApproximateServerTime;
			if (dailyGoal.ValidTo.HasValue)
			{
				_dailyGoalEndDate = dailyGoal.ValidTo.Value;
				if (_updateTimerCoroutine != null)
                {
					StopCoroutine(_updateTimerCoroutine);
				}
				_updateTimerCoroutine = StartCoroutine(UpdateTimer());
			}

            CurrentlyActiveDailyGoalDescription = dailyGoal.Description;
			if (_goalsContainer != null && _goalsContainer.transform.childCount > 0) 
			{
				// Assumes the container's children follow the list order and that there are at
				// least index plus one of them.
				_goalsContainer.transform.GetChild(index).GetComponent<AwardsCellViewModel>().DailyGoalTapped();
			}
		}
		// The tooltip is made visible even when there are no goals.
		TooltipVisible = true;
    }

    IEnumerator UpdateTimer()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            RaisePropertyChanged("TimeRemaining", TimeRemaining);
        }
    }

	public IEnumerable<AchievementWithProgress> DailyGoalsList
	{
		get
		{
            if (_awardsManager == null || !_awardsManager.AwardsPopulated)
            {
                ShouldShowDailyGoals = false;
                return Enumerable.Empty<AchievementWithProgress>();
            }

			// Each read queries the manager and builds a fresh list. With 3 slots and 1 goal
			// returned, two dummies are appended, giving three cards.
			List<AchievementWithProgress> achievements = _awardsManager.GetDailyGoals(numDailyGoalsCardSlots);
			
			//Make sure we always have at least X number of cards. We place dummy achievements in the array, which are cards that we're going to darken.
			while (achievements.Count() < numDailyGoalsCardSlots)
			{
				var dummyAchievement = new AchievementWithProgress();
				dummyAchievement.SetIsDummy(true);
				achievements.Add(dummyAchievement);
			}

			// After padding, the count can only be below one if the slot count is zero or negative
			// and no goals came back.
			if (achievements.NullSafeCount() <= 0)
			{
				ShouldShowDailyGoals = false;
			}

			return achievements;
		}
	}

    public bool HasUnclaimedDailyGoals
    {
        get
        {
            // A goal with Awarded status counts as unclaimed here and in UnclaimedDailyGoalsCount.
            return DailyGoalsList.Any(d => d.Status == AchievementStatus.Awarded);
        }
    }

    public int UnclaimedDailyGoalsCount
    {
        get
        {
            return DailyGoalsList.Count(d => d.Status == AchievementStatus.Awarded);
        }
    }

	public string CurrentlyActiveDailyGoalDescription
	{
        get
        {
            return _currentlyActiveDailyGoalDescription;
        }
        set
		{
            _currentlyActiveDailyGoalDescription = value;
			RaisePropertyChanged("CurrentlyActiveDailyGoalDescription", CurrentlyActiveDailyGoalDescription);
		}
    }

	public bool TooltipVisible
    {
        get
        {
            return _tooltipVisible;
        }
        set
		{
            _tooltipVisible = value;
			RaisePropertyChanged("TooltipVisible", TooltipVisible);
		}
    }

    public DateTime DailyGoalEndDate
    {
        get
        {
            return _dailyGoalEndDate;
        }
    }

    public string TimeRemaining
    {
        get
        {
            // The span goes negative once the end date has passed.
            TimeSpan remaining = _dailyGoalEndDate - NetworkService.ApproximateServerTime;
            return remaining.FriendlyText();
        }
    }    

    public void ShowDailyGoalsInfoDialog()
    {
        // Waiting for the service means the request is applied even if the dialog view model
        // registers later.
        ServiceUtility.WaitForService<DailyGoalsDialogViewModel>((DailyGoalsDialogViewModel vm) =>
        {
            vm.ShouldShowInfoDialog = true;
        });
    }
}
