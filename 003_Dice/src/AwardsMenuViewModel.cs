/*
 * Backs an awards screen with four tabs: custom dice, custom frames, awards and rewards. It pulls
 * data from the awards, event, tournament and towers services and republishes it as bindable
 * properties through RaisePropertyChanged. Awake subscribes to those services and to domain
 * events. Their callbacks mostly notify only while this view is on top of the view stack.
 * UpdateAwards runs as a coroutine, waits until awards are populated, then rebuilds
 * SortedAchievementGroups in this order: the daily group, then groups holding something
 * collectable, then the rest. OnLoaded registers the instance as a service and routes vanity dice
 * and frame deep links to the matching tab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dice.Client;
using Dice.Client.Modules.Achievements;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.UI;
using RentaFen;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

public class AwardsMenuViewModel : ViewModel
{
	
	/// <summary>
	/// The integer values are the range MenuState clamps to, and tab index 0 and 1 match Dice and
	/// Frames in the SetToggle calls.
	/// </summary>
	public enum AwardMenuState
	{
		Dice      = 0,
		Frames    = 1,
		Awards    = 2,
		Rewards   = 3
	}

	private AwardMenuState _menuState;
	
	private AwardsManager _awardsManager;
	private EventManager _eventManager;
	private TournamentManager _tournamentManager;



	private bool _hasSeasonsTournamentRewards;
	private bool _awardsListReady;

	private Color _xpTextColor;

	public TabToggleGroup tabToggleGroup;
	
	/// <summary>
	/// Rebuilt in place by UpdateAwards. The list instance never changes, so bindings holding this
	/// reference see the refilled contents.
	/// </summary>
	List<List<AchievementWithProgress>> _sortedAchievementGroups = new List<List<AchievementWithProgress>>();
	AchievementGroupListComparer _sortedAchievementGroupsComparer = new AchievementGroupListComparer();
	/// <summary>
	/// Set while an UpdateAwards run is in progress. A second run started meanwhile finds it set
	/// and ends at once without doing anything.
	/// </summary>
	bool _isUpdatingAwards;
	
	/// <summary>
	/// Treats two achievement group lists as the same group when they have equal length and their
	/// first entries share a localized section title. Two empty lists also count as equal. The
	/// SortedAchievementGroupsComparer property exposes it.
	/// </summary>
	public class AchievementGroupListComparer : IEqualityComparer<object>
	{
		public bool Equals (object x, object y)
		{
			var eq = false;
			if(x != null && y != null)
			{
				var xn = x as List<AchievementWithProgress>;
				var yn = y as List<AchievementWithProgress>;
				if(xn != null && yn != null && xn.Count == yn.Count)
				{
					if(xn.Count == 0 && yn.Count == 0)
					{
						eq = true;
					}
					else
					{
						eq = xn[0].GetLocalizedSectionTitle() == yn[0].GetLocalizedSectionTitle();
					}
				}
			}
			return eq;
		}
		
		/// <summary>
		/// Hashes by the first entry's section title so lists judged equal by title hash alike. It
		/// falls back to the object's own hash for a non-list, an empty list or a null title.
		/// </summary>
		public int GetHashCode (object obj)
		{
			var hs = 0;
			var l = obj as List<AchievementWithProgress>;
			if(l == null || l.Count == 0)
			{
				hs = obj.GetHashCode();
			}
			else
			{
				var t = l[0].GetLocalizedSectionTitle();
				if(t == null)
				{
					hs = obj.GetHashCode();
				}
				else
				{
					hs = t.GetHashCode();
				}
			}
			return hs;
		}
	}

	/// <summary>
	/// Runs the handler only after the awards, vanity dice and vanity frame view models are all
	/// available as services. A null handler is ignored, and nothing waits at all.
	/// </summary>
	public static void WaitUntilAwardMenuIsReady(Action<AwardsMenuViewModel> handler)
	{
		if (handler != null)
		{
			ServiceUtility.WaitForService<AwardsMenuViewModel>(awardsView =>
			{
				ServiceUtility.WaitForService<VanityCollectionViewModel>(vanityDiceView =>
				{
					ServiceUtility.WaitForService<VanityFrameCollectionViewModel>(vanityFrameView =>
					{
						handler(CommonServiceFactory.GetService<AwardsMenuViewModel>());
					});
				});
			});
		}
	}

	protected override void Start()
	{
		base.Start();

		// Falls back to black when the theme database has no XP colour entry.
		var xpTextColorEntry = ActiveColorDatabase.Instance.ColorDatabase.GetEntry("WBThemeColorXpQuantity");
		if(xpTextColorEntry != null)
		{
			_xpTextColor = xpTextColorEntry.colorValue;
		}
		else
		{
			_xpTextColor = Color.black;
		}
		
		// Every screen start opens on the Dice tab, and the toggle group is moved to its first tab
		// to match.
		MenuState = (int)AwardMenuState.Dice;
		
		if(tabToggleGroup != null)
		{
			tabToggleGroup.SetToggle(0);
		}
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
		
		// Re-announces the current list on every enable so bound views re-read any groups rebuilt
		// while this object was inactive.
		RaisePropertyChanged("SortedAchievementGroups", this.SortedAchievementGroups);
	}

    public override void OnWillTransitionOut()
    {
        base.OnWillTransitionOut();

        RaiseMessageToChildViewModels("OnRootViewWillTransitionOut");
    }

    public override void OnWillTransitionIn()
    {
        base.OnWillTransitionIn();

        RaiseMessageToChildViewModels("OnRootViewWillTransitionIn");
    }

	public Color XpTextColor
	{
		get
		{
			return _xpTextColor;
		}
	}

	public string HeaderTitle
	{
		get
		{
			// The Dice and Frames headers apply only when the DiceUXV5 feature is on; otherwise
			// every tab shows the generic Awards header.
			if(Singleton<FeatureService>.Instance.HasFeature("DiceUXV5"))
			{
				if (MenuState == (int)AwardMenuState.Dice)
				{
					return LocalizationManager.GetString("CustomDice", "Custom Dice", "Events section header");
				}
				else if (MenuState == (int)AwardMenuState.Frames)
				{
					return LocalizationManager.GetString("CustomFrames", "Custom Frames", "Generic text for displaying custom frames text");
				}
			}
			return LocalizationManager.GetString("AwardsHeader", "Awards", "Header for the Awards page");
		}
	}

	public bool AwardsListReady
	{
		get
		{
			return _awardsListReady;
		}
	}

	public List<List<AchievementWithProgress>> SortedAchievementGroups
	{
		get
		{
			return _sortedAchievementGroups;
		}
	}

	public System.Collections.Generic.IEqualityComparer<object> SortedAchievementGroupsComparer
	{
		get
		{
			return this._sortedAchievementGroupsComparer;
		}
	}
	
	protected virtual void OnLoaded()
	{
		// Puts this instance into CommonServiceFactory, the same place WaitUntilAwardMenuIsReady
		// and the deep-link handlers read it back from.
		CommonServiceFactory.Register(this);
		
		DomainEvents.RegisterDomainEventHandler<DeepLinkRequestedEvent>(evt =>
        {
            // A deep link to host game with path /vanityDice, matched case-insensitively, opens
            // the Dice tab and pushes this view onto the root stack. The frames check below is a
            // separate if, not an else.
            if (evt.Uri.Host == "game" && evt.Uri.AbsolutePath.Equals("/vanityDice", StringComparison.InvariantCultureIgnoreCase))
            {
                WaitUntilAwardMenuIsReady(awardsView =>
                {
                    awardsView.OpenDiceMenu();
                    CommonServiceFactory.GetService<RootViewStack>().Push(awardsView);
                });
            }

            if (evt.Uri.Host == "game" && evt.Uri.AbsolutePath.Equals("/vanityFrames", StringComparison.InvariantCultureIgnoreCase))
            {
                WaitUntilAwardMenuIsReady(awardsView =>
                {
                    awardsView.OpenFramesMenu();
                    CommonServiceFactory.GetService<RootViewStack>().Push(awardsView);
                });
            }
        });
	}

	void Awake ()
	{
		_awardsManager = CommonServiceFactory.GetService<AwardsManager>();
		_awardsManager.OnPropertyChanged += (propertyName) =>
		{			
			var currentRootViewModel = CommonServiceFactory.GetService<RootViewStack>().Current;
			// Updates are allowed while this view is active and on top, or while the root view
			// stack's current view is the application root.
			var shouldUpdateAwards = this.IsActiveAndOnTopOfViewStack() 
				|| currentRootViewModel.GetType() == typeof(ApplicationRootViewModel);
			
			if (propertyName == "AwardCompleted" && shouldUpdateAwards)
			{
				// Only a completed award clears the ready flag before rebuilding. A plain Awards
				// change rebuilds but leaves AwardsListReady as it was until the rebuild finishes.
				_awardsListReady = false;
				RaisePropertyChanged("AwardsCount", AwardsCount);
				RaisePropertyChanged("HasAwards", HasAwards);
				MojoApplication.Instance.StartCoroutine(UpdateAwards());
			}
			if (propertyName == "Awards" && shouldUpdateAwards)
			{
				RaisePropertyChanged("AwardsCount", AwardsCount);
				RaisePropertyChanged("HasAwards", HasAwards);
				MojoApplication.Instance.StartCoroutine(UpdateAwards());
			}
		};
		// Claiming an achievement changes the count ready for completion, so both counters are
		// re-raised whatever view is on top.
		DomainEvents.RegisterDomainEventHandler<AchievementClaimedEvent>(evt =>
		{
			RaisePropertyChanged("AwardsCount", AwardsCount);
			RaisePropertyChanged("HasAwards", HasAwards);
		});
		
		// Any AwardsUpdatedEvent starts a rebuild with no visibility check. Overlapping starts are
		// absorbed by the _isUpdatingAwards guard.
		DomainEvents.RegisterDomainEventHandler<AwardsUpdatedEvent>(evt => 
			MojoApplication.Instance.StartCoroutine(UpdateAwards()));
		
		
		
		_eventManager = CommonServiceFactory.GetService<EventManager>();
		_eventManager.OnPropertyChanged += propertyName => {
			
			if (propertyName == "Rewards")
			{
				// The cached flag is always kept current, but listeners are notified only while
				// this view is active and on top.
				_hasSeasonsTournamentRewards = _eventManager.UnclaimedRewards.NullSafeAny();
				if (this.IsActiveAndOnTopOfViewStack())
				{
					RaisePropertyChanged("HasSeasonsTournamentRewards", HasSeasonsTournamentRewards);
					RaisePropertyChanged("ShowTournamentView", ShowTournamentView);
					RaisePropertyChanged("SeasonsTournamentRewards", SeasonsTournamentRewards);
				}
			}
		};
		// Seeds the flag once here, since the handler above runs only on later Rewards changes.
		_hasSeasonsTournamentRewards = _eventManager.UnclaimedRewards.NullSafeAny();
		
		_tournamentManager = CommonServiceFactory.GetService<TournamentManager>();
		_tournamentManager.OnPropertyChanged += propertyName => {
			
			if (propertyName == "Tournaments" && this.IsActiveAndOnTopOfViewStack())
			{
				RaisePropertyChanged("Tournaments", Tournaments);
				RaisePropertyChanged("ShowTournamentView", ShowTournamentView);
			}
		};
		
		CommonServiceFactory.GetService<TowersManager>().OnPropertyChanged += (property) =>
		{
			if (property == "Towers" && this.IsActiveAndOnTopOfViewStack ())
			{
				RaisePropertyChanged("SeasonsDMSTowers", SeasonsDMSTowers);
			}
		};
	}
	
	public override void HandleSegueComplete()
	{
		base.HandleSegueComplete();

		// Only a visible view resets child scroll positions, forces a fresh award fetch and
		// re-raises every property after a segue.
		if (IsVisible)
		{
			BroadcastMessage("ResetScroll", SendMessageOptions.DontRequireReceiver);
			ForceUpdate();
			RaiseAllPropertiesChanged();
		}
	}
	
	/// <summary>
	/// Pass false to switch tabs without triggering the dice collection first-time tutorial check.
	/// </summary>
	public void OpenDiceMenu(bool checkFtue = true)
	{
		MenuState = (int)AwardMenuState.Dice;
		if(checkFtue)
		{
			CheckDiceFTUE();
		}
	}

	public void NavigateToVanityDice()
	{
		OpenDiceMenu();
		if(tabToggleGroup != null)
		{
			tabToggleGroup.SetToggle(0);
		}
	}
	
	public void CheckDiceFTUE()
	{
		CommonServiceFactory.GetService<FtueManager>().CheckFtue(ScreenTrigger.OpenDiceCollection);
	}
	
	public void OpenFramesMenu()
	{
		MenuState = (int)AwardMenuState.Frames;

		CommonServiceFactory.GetService<FtueManager>().CheckFtue(ScreenTrigger.OpenFramesCollection);

		if(tabToggleGroup != null)
		{
			tabToggleGroup.SetToggle(1);
		}
	}
	
	public void OpenAwardsMenu ()
	{
		// The state is compared before it is assigned, so a forced refresh happens only when
		// arriving from another tab on an active object. Reselecting Awards does not refetch.
		if (MenuState != (int)AwardMenuState.Awards && gameObject.activeInHierarchy)
		{
			ForceUpdate();
		}
		MenuState = (int)AwardMenuState.Awards;

		CommonServiceFactory.GetService<FtueManager>().CheckFtue(ScreenTrigger.OpenAwardsMenu);
	}
	
	public void OpenRewardsMenu ()
	{
		MenuState = (int)AwardMenuState.Rewards;
		
		// A connected account just switches tabs. Otherwise a confirm dialog offers to connect,
		// and on success the gift list and all bound properties are refreshed.
		var fbManager = CommonServiceFactory.GetService<FacebookManager>();
		if(!fbManager.IsConnected)
		{
			DomainEvents.Raise(new AlertEvent {
				Title = LocalizationManager.GetString("AidConnectToFacebookPromptTitle", "Connect to Facebook", "Shown as popup question when non Facebook connected users navigate to Dice Aid"),
				Message = LocalizationManager.GetString("AidConnectToFacebookPromptBody", "Gifting is only available to Facebook connected users", "Shown as popup question when non Facebook connected users navigate to Dice Aid"),
				ActionLabel = LocalizationManager.GetString("AidConnectToFacebookActionLabel", "Connect", "Label on button to allow user to connect to Facebook to use aid"),
				DeclineLabel = LocalizationManager.GetString("AidConnectToFacebookDeclineLabel", "Later", "Label on button to allow user to not connect to Facebook to use aid"),
				IsConfirm = true,
				IsConfirmOnRight = true,
				OnAccept = delegate {
					fbManager.ConnectCurrentAccount(true, null, null, delegate {
						CommonServiceFactory.GetService<AidViewModel>().RefreshGiftsList();
						RaiseAllPropertiesChanged();
					});
				}
			});
			return;
		}
	}
	
	private void NextMenu ()
	{
		// Stepping past either end is absorbed by the MenuState clamp. NextMenu from Rewards (3)
		// gives 4, clamped back to 3, and PrevMenu from Dice (0) gives -1, clamped to 0.
		MenuState++;
	}
	
	private void PrevMenu ()
	{
		MenuState--;
	}

	public int MenuState
	{
		get
		{
			return (int)_menuState;
		}
		set
		{
			// Values outside 0 to 3 are clamped rather than rejected. HeaderTitle is raised
			// alongside because its text depends on the state.
			_menuState = (AwardMenuState)Mathf.Clamp(value, (int)AwardMenuState.Dice, (int)AwardMenuState.Rewards);
			RaisePropertyChanged("MenuState", MenuState);
			RaisePropertyChanged("HeaderTitle", HeaderTitle);
		}
	}
	
	public bool HasSeasonsTournamentRewards
	{
		get
		{
			return _hasSeasonsTournamentRewards;
		}
	}
	
	public bool ShowTournamentView
	{
		get
		{
			
			// True when either unclaimed tournament rewards are cached or the tournament manager
			// reports at least one active tournament.
			return HasSeasonsTournamentRewards || Tournaments.Any();
		}
	}

	public Sprite LevelImage
	{
		get
		{
			return CommonServiceFactory.GetService<StaticImages>().LevelBadgeImageSprite(_awardsManager.Level);
		}
	}
	
	public int Level
	{
		get
		{
			return _awardsManager.Level;
		}
	}

	public Color BadgeTitleColor
	{
		get
		{
			return CommonServiceFactory.GetService<StaticImages>().GetBadgeTitleColorForLevel(_awardsManager.Level);
		}
	}
	
	public bool HasAwards
	{
		get
		{
			// Fetches the awards manager lazily if Awake has not stored it yet. The same guard
			// appears in AwardsCount, ForceUpdate and UpdateAwards.
			if(_awardsManager == null)
			{
				_awardsManager = CommonServiceFactory.GetService<AwardsManager>();
			}
			return _awardsManager.CountReadyForCompletion() > 0;
		}
	}
	
	public string AwardsCount
	{
		get
		{
			if(_awardsManager == null)
			{
				_awardsManager = CommonServiceFactory.GetService<AwardsManager>();
			}
			// The n0 format gives whole numbers with group separators, for example 1234 becomes
			// "1,234" in a culture that uses commas.
			return _awardsManager.CountReadyForCompletion().ToString("n0");
		}
	}

	public IEnumerable<RewardInboxEntryModel> SeasonsTournamentRewards
	{
		get
		{
			// An iterator, so the filter runs each time a listener enumerates the value, not when
			// RaisePropertyChanged is called. Only five reward item types pass.
			foreach (var reward in _eventManager.UnclaimedRewards)
			{
				if (reward.ItemType == RewardInboxItemType.AvatarFrame        ||
					reward.ItemType == RewardInboxItemType.Currency           ||
					reward.ItemType == RewardInboxItemType.Dice               ||
					reward.ItemType == RewardInboxItemType.FtueDice           ||
					reward.ItemType == RewardInboxItemType.VictoryLap)
				{
					yield return reward;
				}
			}
		}
	}
	
	public IEnumerable<TowerInfoModel> SeasonsDMSTowers
	{
		get
		{
			var dmsTowers = CommonServiceFactory.GetService<TowersManager>().Towers;
			// An empty sequence replaces a null tower list. Otherwise only towers whose status
			// says they have been played at least once are returned.
			if (dmsTowers == null)
			{
				return Enumerable.Empty<TowerInfoModel>();
			}
			return CommonServiceFactory.GetService<TowersManager>().Towers.Where(t => t.Status.NeverPlayed == false);
		}
	}
	
	public IEnumerable<ClientTournamentDto> Tournaments
	{
		get
		{
			// Deferred as well: the active tournaments are read at enumeration time, so each
			// enumeration reflects the manager's current list.
			foreach (var tournament in _tournamentManager.ActiveTournaments)
			{
				yield return tournament;
			}
		}
	}
	
	public void OpenSeasonsTournamentLobby()
	{
		RaiseTrigger("ShowTournamentLobby");
		var tourneyLobby = CommonServiceFactory.GetService<TournamentLobbyViewModel>();
		// The lobby is marked as opened from the awards context before it is pushed, and nothing
		// is pushed if the service lookup returns null.
		if (tourneyLobby != null)
		{
			tourneyLobby.Context = TournamentLobbyViewModel.ShowContext.ContextualAward;
			CommonServiceFactory.GetService<RootViewStack>().Push(tourneyLobby);
		}
	}
	
	public void OpenSeasonsDMSLobby()
	{
		RaiseTrigger("OpenSeasonsDMSLobby");
		
		// The push is deferred until the DMS events view model is available as a service.
		ServiceUtility.WaitForService<EventsDMSViewmodel>(dmsLobby =>
		{
			CommonServiceFactory.GetService<RootViewStack>().Push(dmsLobby);
		});
	}
	
	public void ForceUpdate()
	{
		if (_awardsManager == null)
		{
			_awardsManager = CommonServiceFactory.GetService<AwardsManager>();
		}
		// Asks the manager for an update with the flag set to true before rebuilding. The rebuild
		// coroutine itself waits until the manager reports its awards as populated.
		_awardsManager.UpdateAwards(true);
		_awardsListReady = false;
		MojoApplication.StartApplicationCoroutine(UpdateAwards());
		RaisePropertyChanged("SeasonsTournamentRewards", SeasonsTournamentRewards);
		RaisePropertyChanged("Tournaments", Tournaments);
	}

	IEnumerator UpdateAwards()
	{
		if (!_isUpdatingAwards)
		{
			_isUpdatingAwards = true;
			if (_awardsManager == null)
			{
				_awardsManager = CommonServiceFactory.GetService<AwardsManager>();
			}
			// Yields one frame at a time until the manager reports awards populated. The ready
			// flag stays false for the whole wait.
			while (!_awardsManager.AwardsPopulated)
			{
				yield return null;
			}
			var showableAwards = _awardsManager.ShowableAwards;
			
			var sortedAchievementDictionary = new SortedDictionary<AchievementGroup, List<AchievementWithProgress>>();
			
			var sortedCompletedAchievementDictionary =  new SortedDictionary<AchievementGroup, List<AchievementWithProgress>>();
			
			// clear awards list
			_sortedAchievementGroups.Clear();

			foreach (var achievement in showableAwards)
			{
				AchievementGroup achievementType;
				// Achievements without metadata fall into the unknown group and are skipped below.
				if (!string.IsNullOrEmpty(achievement.Metadata))
				{
					var dataFromMetadata = achievement.GetAchievementGroupMetaData();
					achievementType = dataFromMetadata.AchievementGroup;
				}
				else
				{
					achievementType = AchievementGroup.unknown;
				}
				
				
				//Always Custom Rolls should not be considered as awards under Awards menu.
				//So, excluding it across all Achievement sections in order not to display in Awards menu
				// same logic used in awards manager "GetQuestCount" and "CountReadyForCompletion"
				if (achievementType == AchievementGroup.DailyAchievement 
					|| achievementType == AchievementGroup.unknown 
					|| achievementType == AchievementGroup.VanityDice
					|| achievementType == AchievementGroup.VanityFrames)
				{
					continue;
				}
	
				// Once a group is in this dictionary, every later achievement of that group lands
				// here too, whatever its status.
				if (sortedAchievementDictionary.ContainsKey(achievementType))
				{
					sortedAchievementDictionary[achievementType].Add(achievement);
				}
				else
				{
					// The first collectable achievement of a group moves the group into the first
					// dictionary, carrying along any earlier non-collectable entries. For example,
					// X (group G1, not collectable), Y (G1, collectable) and Z (G2, not
					// collectable) leave G1 holding [X, Y] in the first dictionary and G2 holding
					// [Z] in the second.
					if (achievement.Status == AchievementStatus.Collectable
						|| achievement.Status == AchievementStatus.CollectableProcessing)
					{
						if (sortedCompletedAchievementDictionary.ContainsKey(achievementType))
						{
							sortedCompletedAchievementDictionary[achievementType].Add(achievement);

							//Move category to first position in display list as 
							//achievements already found are first in sorted dictionary. 
							sortedAchievementDictionary[achievementType] = sortedCompletedAchievementDictionary[achievementType];
							//Remove category from the completed achievement dictionary as 
							//we have sorted the categories that already have an achievement
							sortedCompletedAchievementDictionary.Remove(achievementType);
						}
						else
						{
							sortedAchievementDictionary[achievementType] = new List<AchievementWithProgress>();
							sortedAchievementDictionary[achievementType].Add(achievement);
						}
					}
					else
					{
						if (sortedCompletedAchievementDictionary.ContainsKey(achievementType))
						{
							sortedCompletedAchievementDictionary[achievementType].Add(achievement);
						}
						else
						{
							sortedCompletedAchievementDictionary[achievementType] = new List<AchievementWithProgress>();
							sortedCompletedAchievementDictionary[achievementType].Add(achievement);	
						}

					}
				}
			}
			// Daily achievements were skipped in the loop, so this group is built only from
			// DailyAwards. It is added first even when DailyAwards is empty.
			sortedCompletedAchievementDictionary[AchievementGroup.DailyAchievement] = new List<AchievementWithProgress>();

			foreach (var achievement in _awardsManager.DailyAwards)
			{
                sortedCompletedAchievementDictionary[AchievementGroup.DailyAchievement].Add(achievement);
			}
			
			_sortedAchievementGroups.Add(sortedCompletedAchievementDictionary[AchievementGroup.DailyAchievement]);
            sortedCompletedAchievementDictionary.Remove(AchievementGroup.DailyAchievement);

			// Both dictionaries are SortedDictionary, so groups come out in AchievementGroup key
			// order within each dictionary. Groups with a collectable entry always come before
			// groups without one.
			foreach (var key in sortedAchievementDictionary.Keys)
			{
				_sortedAchievementGroups.Add(sortedAchievementDictionary[key]);
			}
			
			foreach (var key in sortedCompletedAchievementDictionary.Keys)
			{
				_sortedAchievementGroups.Add(sortedCompletedAchievementDictionary[key]);
			}
			
			RaisePropertyChanged("SortedAchievementGroups", SortedAchievementGroups);
			
			// The ready flag and guard are reset only after the notification. A listener reacting
			// to it still sees AwardsListReady as false.
			_awardsListReady = true;
			_isUpdatingAwards = false;
		}
	}
}
