/*
 * Backs the arenas lobby screen, which has an Events tab and a Rewards tab, by exposing bindable
 * flags and lists drawn from managers that Awake resolves once from the service locator.
 * Transition callbacks set a flag that keeps the banner-ad property false until
 * HandleSegueComplete clears it, and each completed segue resets the screen to the Events tab.
 * Navigation methods raise triggers and, for tournament and DMS cards, log one shared analytics
 * event before pushing the target lobby onto the root view stack. CalcTournamentRewards must run
 * before the tournament-reward count and flag reflect the current unclaimed rewards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dice.Client;
using Dice.Client.Analytics;
using Dice.Client.Modules;
using Dice.Client.Modules.DownloadableContent;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using RentaFen;
using UnityEngine;
using TorneVik;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

public class EventsRewardsViewmodel : ViewModel
{
    /// <summary>
    /// One event instance is reused for every lobby card click; only CardType is changed before
    /// each raise, so the other fields keep these values for every card.
    /// </summary>
    private UXV5AnalyticsEvent _analyticsEvent = new UXV5AnalyticsEvent
    {
        ScreenType = "arenas",
        ModuleName = "lobby_entries",
        ActionButton = "navigate",
        CardPosition = 0,
        ActionType = "click",
    };

	private EventManager _eventManager;
    private CommunityEventManager _communityEventManager;
    private VanityItemManager _vanityItemManager;
    private AwardsManager _awardsManager;
    private TowersManager _towersManager;
    private TournamentManager _tournamentManager;
    private FastPlayManager _fastPlayManager;
    private GamesManager _gamesManager;
    private RankedPlayManager _rankedManager;
    /// <summary>
    /// The values double as the MenuState integer: Events is 0 and Rewards is 1, and the MenuState
    /// setter clamps to exactly this range.
    /// </summary>
    public enum EventViewState
    {
        Events = 0, 
        Rewards, 
    }

    private EventViewState _menuState;

    /// <summary>
    /// Cached count of tournament-lobby reward entries; only CalcTournamentRewards writes it, so it
    /// stays 0 until that method runs.
    /// </summary>
    private int _tournamentRewardCount;

    /// <summary>
    /// Most getters below dereference these fields without null checks, so they depend on Awake
    /// having run before anything binds to them.
    /// </summary>
    private void Awake()
    {
        _menuState = EventViewState.Events;
        _communityEventManager = CommonServiceFactory.GetService<CommunityEventManager>();
        _vanityItemManager = CommonServiceFactory.GetService<VanityItemManager>();
        _awardsManager = CommonServiceFactory.GetService<AwardsManager>();
        _tournamentManager = CommonServiceFactory.GetService<TournamentManager>();
        _towersManager = CommonServiceFactory.GetService<TowersManager>();
        _eventManager = CommonServiceFactory.GetService<EventManager>();
        _fastPlayManager = CommonServiceFactory.GetService<FastPlayManager>();
        _gamesManager = CommonServiceFactory.GetService<GamesManager>();
        _rankedManager = CommonServiceFactory.GetService<RankedPlayManager>();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Each time the screen is enabled, the lucky-dice manager is asked to refresh its
        // next-challenge state once that manager is available.
        ServiceUtility.WaitForService<LuckyDiceChallengeManager>(mgr => { mgr.UpdateNextChallengeAvailable(); });
    }

    /// <summary>
    /// Set when a transition in or out starts and cleared when the segue completes; ShowBannerAds
    /// reports false while it is set.
    /// </summary>
    bool _isTransitioning;
    public override void HandleSegueComplete()
    {
        base.HandleSegueComplete();
        _isTransitioning = false;
        // ShowBannerAds is re-published now that the transition flag is cleared, so bound views
        // can show the banner again.
        RaisePropertyChanged("ShowBannerAds", ShowBannerAds);
        if (isActiveAndEnabled)
        {
            // The tutorial check only runs while this component is active and enabled.
            CommonServiceFactory.GetService<FtueManager>().CheckFtue(ScreenTrigger.ShowingArenas);
        }
	
        // Each completed segue returns the screen to the Events tab, discarding any earlier
        // Rewards selection.
        OpenEventsMenu();
    }

    public override void OnWillTransitionIn()
    {
        base.OnWillTransitionIn();
        // Banner ads are hidden for the duration of the incoming transition.
        _isTransitioning = true;
        RaisePropertyChanged("ShowBannerAds", ShowBannerAds);
    }

    public override void OnWillTransitionOut()
    {
        base.OnWillTransitionOut();
        _isTransitioning = true;
        RaisePropertyChanged("ShowBannerAds", ShowBannerAds);
    }
    
    public void OpenEventsMenu()
    {
        MenuState = (int)EventViewState.Events;
    }

    public void OpenRewardsMenu()
    {
        // Rewards are refreshed before the tab switch is published through MenuState.
        _eventManager.UpdateRewards();
        MenuState = (int)EventViewState.Rewards;
    }

    public void ShowLuckyDiceGame()
    {
        // The click sound is raised right away, while the challenge is handled only once the
        // manager becomes available.
        ServiceUtility.WaitForService<LuckyDiceChallengeManager>(mgr => { CommonServiceFactory.GetService<LuckyDiceChallengeManager>().HandleLuckyDiceChallenge(); });
        RaiseTrigger("ArenaClickSFX");
    }

    public void ShowTournamentLobby()
    {
        RaiseTrigger("ShowTournamentLobby");
        RaiseTrigger("ArenaClickSFX");
        ApplicationRootViewModel arvm = CommonServiceFactory.GetService<ApplicationRootViewModel>();

        // Analytics are logged only when the root screen is on Arenas; otherwise the navigation
        // still happens without an event.
        if (arvm != null && arvm.ActivePage == ApplicationRootViewModel.RootScreens.Arenas)
        {
            _analyticsEvent.CardType = "tournament";
            DomainEvents.Raise(_analyticsEvent);
        }

        TournamentLobbyViewModel tournamentLobbyVM = CommonServiceFactory.GetService<TournamentLobbyViewModel>();
        if (tournamentLobbyVM != null)
        {
            // The lobby is marked as opened from the event lobby before it is pushed; no push
            // happens if the lobby view model is not registered.
            tournamentLobbyVM.Context = TournamentLobbyViewModel.ShowContext.EventLobby;
            CommonServiceFactory.GetService<RootViewStack>().Push(tournamentLobbyVM, false, true);
        }
    }

    public void ShowDmsLobby()
    {
        RaiseTrigger("ShowDmsLobby");
        RaiseTrigger("ArenaClickSFX");

        ApplicationRootViewModel arvm = CommonServiceFactory.GetService<ApplicationRootViewModel>();

        if (arvm != null && arvm.ActivePage == ApplicationRootViewModel.RootScreens.Arenas)
        {
			_analyticsEvent.CardType = "dms";
            DomainEvents.Raise(_analyticsEvent);			
		}
        //wait for the dms lobby to be registered in the service locator
        ServiceUtility.WaitForService<EventsDMSViewmodel>(
            (dmsLobby) =>
            {
                CommonServiceFactory.GetService<RootViewStack>().Push(dmsLobby, false, true);
            });
    }
    
	public bool ShowBannerAds
    {
        get
        {
            // Banner ads need all three conditions: the ads manager allowing them, no transition
            // under way, and this view being visible.
            bool shouldShowBannerAds = false;
            if (CommonServiceFactory.GetService<AdsManager>().ShouldShowBannerAds)
            {
                shouldShowBannerAds = !_isTransitioning && IsVisible;
            }
            return shouldShowBannerAds;

        }
    }

    public int MenuState
    {
        get { return (int)_menuState; }
        set
        {
            // Out-of-range values are clamped rather than rejected: 5 becomes 1 (Rewards) and -2
            // becomes 0 (Events).
            _menuState = (EventViewState)Mathf.Clamp(value, (int)EventViewState.Events, (int)EventViewState.Rewards);
            RaisePropertyChanged("MenuState", MenuState);
            // IsEventsTab derives from the same field, so it is re-published with every MenuState
            // change.
            RaisePropertyChanged("IsEventsTab", IsEventsTab);
        }
    }

    public bool IsEventsTab
    {
        get { return _menuState == EventViewState.Events; }
    }

    public virtual void OnLoaded()
    {
        // Registers this instance so other code can reach it through the service locator and the
        // shared Views holder.
        CommonServiceFactory.Register(this);
		CommonServiceFactory.GetService<Views>().EventsRewardsView = this;
    }

    public bool HasMarquees { get => _eventManager.HasMarquees; }

    public IEnumerable<MarqueeModel> Marquees { get => _eventManager.Marquees; }

    /// <summary>
    /// True if either community events or regular events exist.
    /// </summary>
    public bool HasEvents { get => _communityEventManager.HasCommunityEvents || _eventManager.HasEvents; }

    public IEnumerable<CommunityEventModel> CommunityEvent { get => _communityEventManager.CommunityEvents; }

    public IEnumerable<EventModel> ActiveEvents { get => _eventManager.Events; }

    private VanityItem _featuredDiceStoreDto;
    
    public bool HasDice
    {
        get
        {
            // The getter resolves the featured die, then looks for a matching valid store listing,
            // and as a side effect caches that listing in _featuredDiceStoreDto for FeaturedDice.
            VanityItem featuredDie = _vanityItemManager.GetFirstFeaturedVanityItem(VanityItemManager.VanityDiceDomain);
            bool foundListing = false;
            if (featuredDie != null)
            {
                // A listing counts only if it reports Valid and its commodity key is one of the
                // two classic keys or has a downloadable content manifest item.
                List<VanityItem> validListings = CommonServiceFactory.GetService<StorefrontsManager>().GetSkusForStorefront("VanityDiceStore")
                    .Select(item => new StorefrontVanityDie(item))
                    .Where(item => item.Valid &&
                                    (item.CommodityKey == VanityItemManager.ClassicVanityDiceCommodityKey ||
                                     item.CommodityKey == VanityItemManager.ClassicVanityFrameCommodityKey ||
                                     CommonServiceFactory.GetService<DownloadableContentManager>()
                                                         .HasContentManifestItem(item.CommodityKey)))
                    .Cast<VanityItem>().ToList();
                // The loop does not stop at the first hit, so if several listings share the
                // featured key the last one is cached.
                foreach (VanityItem listing in validListings)
                {
                    if (listing.CommodityKey == featuredDie.CommodityKey)
                    {
                        foundListing = true;
                        _featuredDiceStoreDto = listing;
                    }
                }

                if (!foundListing)
                {
                    Debug.LogWarning("Could not find store listing for " + featuredDie.CommodityKey);
                    // Clearing the cache here keeps FeaturedDice from yielding a listing left over
                    // from an earlier call.
                    _featuredDiceStoreDto = null;
                }
            }

            return featuredDie != null && foundListing;
        }
    }


    public IEnumerable<VanityItem> FeaturedDice
    {
        get
        {
            // If we can't find a listing for the vanity item, yield a single null entry (same thing as HasDice = false)
            if (HasDice && _featuredDiceStoreDto != null)
            {
                yield return _featuredDiceStoreDto;
            }
            else
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// NullSafeCount lets a null award list count as empty.
    /// </summary>
    public bool HasAchievement { get => _awardsManager.DailyAwards.NullSafeCount() > 0; }

    public IEnumerable<AchievementWithProgress> DailyAchievement { get => _awardsManager.DailyAwards; }

    public bool HasDMS { get => _towersManager.Towers.NullSafeCount() > 0; }

    public IEnumerable<TowerInfoModel> ActiveDMS { get => _towersManager.Towers; }

    /// <summary>
    /// Counts all active tournaments plus fast-play tiers, while Tournaments below lists only the
    /// enterable ones.
    /// </summary>
    public bool HasTournaments { get => _tournamentManager.ActiveTournaments.NullSafeCount() > 0 || _fastPlayManager.FastPlayTiers.NullSafeCount() > 0; }

    public IEnumerable<ClientTournamentDto> Tournaments { get => _tournamentManager.ActiveTournaments.NullSafeEnumerable().Where(x => x.IsEnterable); }

    public IEnumerable<SitAndGoTierModel> FastPlay { get => _fastPlayManager.FastPlayTiers; }

    public virtual bool HasRewards { get => _eventManager.HasUnclaimedRewards; }

    public IEnumerable<RewardInboxEntryModel> Rewards { get => _eventManager.UnclaimedRewards; }

    public bool HasActiveTournament
    {
        // True when any finished game belongs to a tournament or any fast-play entry has Completed
        // status.
        get => _gamesManager.GameSummaries.Any(x => x.TournamentId != null && x.IsGameOver) || _fastPlayManager.RecentEntries.Any(x => x.Status == SitAndGoStatus.Completed);
    }

    public IEnumerable<ClientTournamentDto> EnteredTournaments
    {
        get
        {
            // Yields tournaments whose game is over but whose end time is still after the
            // approximate server time; a finished game in a tournament ending tomorrow is listed,
            // one that ended an hour ago is not.
            foreach(GameInfoDto tournament in _gamesManager.GameSummaries)
            {
                if(tournament.TournamentId != null && tournament.IsGameOver)
                {
                    ClientTournamentDto dto = _tournamentManager.GetDto(tournament.TournamentId);
                    if(dto != null && dto.TournamentMetadata.End != null && ((DateTime)dto.TournamentMetadata.End) > NetworkService.ApproximateServerTime)
                        yield return dto;
                }
            }
        }
    }

    /// <summary>
    /// Fast-play entries in Completed status; CompletedTournaments below selects the Results status
    /// instead.
    /// </summary>
    public IEnumerable<SitAndGoPlayerModel> EnteredFastPlays { get => _fastPlayManager.RecentEntries.Where(x => x.Status == SitAndGoStatus.Completed); }

    public bool HasTournamentHistory { get => _fastPlayManager.RecentEntries.NullSafeCount() > 0; }

    public IEnumerable<SitAndGoPlayerModel> CompletedTournaments { get => _fastPlayManager.RecentEntries.Where(x => x.Status == SitAndGoStatus.Results); }

    public bool HasUnclaimedTournamentLobbyRewards { get => _tournamentRewardCount > 0;  }

    /// <summary>
    /// Read straight from the event manager, separate from the locally computed
    /// UnclaimedTournamentRewardsCount; gives 0 if the manager was never resolved.
    /// </summary>
    public int UnclaimedRewardsCount { get => _eventManager == null ? 0 : _eventManager.UnclaimedTournamentLobbyRewardCount;  }

    /// <summary>
    ///     Counts the unclaimed rewards that belong to the tournament lobby.
    /// </summary>
    public void CalcTournamentRewards()
    {
        // Recounts from zero on every call; unclaimed rewards of types FastPlay, Arena and one
        // other type give a count of 2.
        _tournamentRewardCount = 0;
        foreach(RewardInboxEntryModel re in _eventManager.UnclaimedRewards)
        {
            if (re.ItemType == RewardInboxItemType.FastPlay ||
                re.ItemType == RewardInboxItemType.Arena ||
                re.ItemType == RewardInboxItemType.Tournament ||
                re.ItemType == RewardInboxItemType.SNGTierPromotion ||
                re.ItemType == RewardInboxItemType.SNGTierDemotion)
            {
                _tournamentRewardCount++;
            }
        }

        // Both bound properties are re-published here, since this is the only place the count
        // changes.
        RaisePropertyChanged("HasUnclaimedTournamentLobbyRewards", HasUnclaimedTournamentLobbyRewards);
        RaisePropertyChanged("UnclaimedTournamentRewardsCount", UnclaimedTournamentRewardsCount);
    }

    public int UnclaimedTournamentRewardsCount => _tournamentRewardCount;

    public bool HasActiveSeason
    {
        get => _rankedManager != null && _rankedManager.ActiveSeason != null;
    }

    public bool NoRewards
    {
        get => !HasRewards;
    }

    public bool LanguageIsEnglish
    {
        // Exact match on the code "en"; any other code string, including a regional form, gives
        // false.
        get => LocalizationManager.CurrentLanguageCode == "en";
    }
}
