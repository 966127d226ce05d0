/*
 * Drives the Goals screen: it tracks which of two tabs is active, a badge count of claimable
 * goals, whether awards are still loading, a claim-animation overlay flag and an onboarding
 * overlay flag, and publishes each change through RaisePropertyChanged under the property's name.
 * Start sets up handlers on the onboarding and awards services, then Setup waits until awards are
 * populated before publishing the badge count. When the instance is marked as the main view,
 * OnLoaded listens for a deep link to the achievements page. On that link it sets a pending flag
 * and sends OpenGoals up the hierarchy. The next OnEnable consumes the flag, and MoveToTab
 * switches tabs once awards are populated.
 */
using Dice.Client;
using RentaFen;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TorneVik.Common;
using TorneVik.Client.Services;

public class GoalsViewModel : ViewModel
{
	[SerializeField]
	[Tooltip("Is this instance of GoalsViewModel the one that drives the primay view of the Goals Module in the UI? If so, it will do some extra work that other instances won't, such as handling deep link requests, etc.")]
	private bool _isMainView;
	
	[SerializeField]
	private OnboardingDialogViewModel _onboardingGoalsView;
	
	public enum GoalTabs
	{
		General,
		Achievements
	}

	GoalTabs _activeTab = GoalTabs.General;

	private OnboardingManager _onboardingManager;
	private bool _showOnboardOverlay;
	private bool _pendingTabTransitionToAchievement;
	public TabToggleGroup tabToggleGroup;

	protected override void Start()
	{
		base.Start();

		ShowGeneral();

		if (_onboardingGoalsView != null)
		{
			_onboardingGoalsView.Deactivate();
		}

		// _onboardingManager stays null until this point, and Unity runs OnEnable before Start, so
		// ShowOnboardingPromptIfNecessary polls for it instead of using it directly.
		_onboardingManager = CommonServiceFactory.GetService<OnboardingManager>();
		_onboardingManager.OnPropertyChanged += propertyName =>
		{
			// Unity's overloaded == reports a destroyed component as null, so a service event that
			// arrives after this view is destroyed is ignored.
			if (this == null)
			{
				return;
			}
			if(_onboardingGoalsView != null && propertyName == OnboardingManager.OnboardingGoalsFirstOpen)
			{
				_showOnboardOverlay = true;
				RaisePropertyChanged("OnboardingOverlayActive", OnboardingOverlayActive);
				_onboardingGoalsView.DisplayGoalsPopup();
				_onboardingGoalsView.EnableDialogPopup(true);
			}
		};
			
		// Publishes the initial values so bound views show the current state even before any
		// service event fires.
		RaisePropertyChanged("OnboardingOverlayActive", OnboardingOverlayActive);

		RaisePropertyChanged("ActiveTab", ActiveTab);

		RaisePropertyChanged("IsLoadingAwards", IsLoadingAwards);
		CommonServiceFactory.GetService<AwardsManager>().OnPropertyChanged += propertyName =>
		{
			if (this == null)
			{
				return;
			}
			if (propertyName == "Awards" || propertyName == "AwardCompleted")
			{
				RaisePropertyChanged("GoalsNotificationCount", GoalsNotificationCount);
				RaisePropertyChanged("IsLoadingAwards", IsLoadingAwards);
			}
			// A completed award ends the claim animation and hides its overlay.
			if (propertyName == "AwardCompleted")
			{
				SetClaimAnimationOverlayVisibility(false);
			}
		};

		StartCoroutine(Setup());
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		StartCoroutine(ShowOnboardingPromptIfNecessary());

		// The flag is cleared only when the object is active and enabled; otherwise it stays set
		// for a later enable.
		if (_pendingTabTransitionToAchievement && isActiveAndEnabled)
		{
			_pendingTabTransitionToAchievement = false;
			StartCoroutine(MoveToTab(GoalTabs.Achievements));
		}
	}

	private IEnumerator ShowOnboardingPromptIfNecessary()
	{
		yield return new WaitWhile(() => _onboardingManager == null);

		_onboardingManager.ShowGoalsPromptIfFirstOpen();
	}

	void OnLoaded()
	{
		CommonServiceFactory.Register(this);

		if (_isMainView)
		{
			TorneVik.Client.Services.DomainEvents.RegisterDomainEventHandler<DeepLinkRequestedEvent>(evt =>
			{
				if (this == null)
				{
					return;
				}
				// Matches only host game with path /goals/achievements, ignoring case, so a path
				// of /Goals/Achievements also matches.
				if (evt.Uri.Host == "game" && evt.Uri.AbsolutePath.Equals("/goals/achievements", StringComparison.InvariantCultureIgnoreCase))
				{
					_pendingTabTransitionToAchievement = true;
					// SendMessageUpwards calls OpenGoals on this GameObject and its ancestors,
					// while the pending flag waits for OnEnable to act on it.
					SendMessageUpwards("OpenGoals");
				}
			});
		}
	}

	public bool IsLoadingAwards
	{
		get
		{
			return !CommonServiceFactory.GetService<AwardsManager>().AwardsPopulated;
		}
	}

	public void ShowWeeklyChallenge()
	{
		if (isActiveAndEnabled)
		{
			RaiseTrigger("ShowWeeklyChallengeLobby", null);
			RaiseTrigger("GoalsClickSFX", null);
			CommonServiceFactory.GetService<WeeklyChallengeManager>().OpenWeeklyChallenge();
		}
	}
	
	private IEnumerator MoveToTab(GoalTabs tab)
	{
		// Polls every frame until awards are populated; any tab other than Achievements falls back
		// to General.
		yield return new WaitWhile(() => !CommonServiceFactory.GetService<AwardsManager>().AwardsPopulated);

		if (tab == GoalTabs.Achievements)
		{
			ShowAchievements();
		}
		else
		{
			ShowGeneral();
		}
	}

	IEnumerator Setup()
	{
		yield return new WaitWhile(() => !CommonServiceFactory.GetService<AwardsManager>().AwardsPopulated);

		RaisePropertyChanged("GoalsNotificationCount", GoalsNotificationCount);
	}

	int AwardsCount
	{
		get
		{
			var awardsManager = CommonServiceFactory.GetService<AwardsManager>();
			return awardsManager.CountReadyForCompletion();
		}
	}

	private int UnclaimedDailyGoalsCount
	{
		get
		{
			var awardsManager = CommonServiceFactory.GetService<AwardsManager>();
			var dailyGoals = awardsManager.GetDailyGoals(3);
			return dailyGoals.Count(d => d.Status == AchievementStatus.Completed);
		}
	}

	public int GoalsNotificationCount
	{
		get
		{ 
			// Sums the completed daily goals returned by GetDailyGoals(3) and the awards ready for
			// completion; for example, 1 completed daily goal plus 2 ready awards gives 3.
			return UnclaimedDailyGoalsCount + AwardsCount;
		}
	}

	public GoalTabs ActiveTab
	{
		get
		{
			return _activeTab;
		}

		set 
		{
			_activeTab = value;

			RaisePropertyChanged("ActiveTab", ActiveTab);
		}
	}

	bool _claimAnimationOverlayVisibility;

	public bool ClaimAnimationOverlayVisibility
	{
		get { return _claimAnimationOverlayVisibility; } 
	}

	public void SetClaimAnimationOverlayVisibility(bool show)
	{
		_claimAnimationOverlayVisibility = show;
		RaisePropertyChanged("ClaimAnimationOverlayVisibility", ClaimAnimationOverlayVisibility);
	}

	public void ShowAchievements()
	{
		ActiveTab = GoalTabs.Achievements;
		if(tabToggleGroup != null)
		{
			// The toggle index is the enum's ordinal: General is 0 and Achievements is 1.
			tabToggleGroup.SetToggle((int)GoalTabs.Achievements);
		}
	}

	public void ShowGeneral()
	{
		ActiveTab = GoalTabs.General;
		if(tabToggleGroup != null)
		{
			tabToggleGroup.SetToggle((int)GoalTabs.General);
		}
	}

	public void DismissOnboardingGoals()
	{
		_showOnboardOverlay = false;
		if (_onboardingManager != null)
		{
			// Marks goals as visited only when the onboarding service is available, but the
			// overlay flag is cleared in every case.
			_onboardingManager.GoalsVisited = true;
		}
		RaisePropertyChanged("OnboardingOverlayActive", OnboardingOverlayActive);
	}

	public bool OnboardingOverlayActive
	{
		get { return _showOnboardOverlay; }
	}
}
