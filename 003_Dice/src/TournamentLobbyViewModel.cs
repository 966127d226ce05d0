/*
 * Backs the tournament lobby screen. It listens to the tournament, event, fast-play and games
 * managers and re-raises their changes as its own bindable properties. It also answers deep links
 * by pushing itself or opening a tournament or fast-play details screen. Each list property is a
 * lazy iterator that sets its matching Has flag while being walked and raises that flag's change
 * after the loop, so the flags turn true only once a binding enumerates the lists. A one-second
 * coroutine keeps the season countdown label fresh while the object is active.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dice.Client;
using Dice.Client.Modules.Localization;
using RentaFen;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;
using Dice.Client.Modules.Game;

public class TournamentLobbyViewModel : ViewModel
{
    /// <summary>
    /// Records where the lobby was opened from; the lowercase name of the current value is sent
    /// with TournamentLobbyShownEvent.
    /// </summary>
    public enum ShowContext
    {
        MainMenu,
        EventLobby,
        Stats,
        Deeplink,
        SitNGoEndOfTurn,
        ContextualAward
    }

    private EventManager _eventManager;
    private TournamentManager _tournamentManager;
    private FastPlayManager _fastPlayManager;
    private GamesManager _gamesManager;

    /// <summary>
    /// Scroll target used by ClaimPrize, which checks it for null in case it was left unassigned in
    /// the inspector.
    /// </summary>
    [SerializeField]
    private ScrollToMeOnCall _rewardsSection;
    
    /// <summary>
    /// These flags are assigned only inside the list getters below. _hasRewardsOrHistory is shared
    /// by Rewards, CompletedFastPlays and CompletedTournaments, and _hasPending by
    /// EnteredTournaments and EnteredFastPlays, so either list can turn its flag on.
    /// </summary>
    private bool _hasTournaments;
    private bool _hasFastPlay;
    private bool _hasRewardsOrHistory;
    private bool _hasRewards;
    private bool _hasPending;
    private bool _hasMarquees;
    public ShowContext Context { get; set; }
        
    /// <summary>
    /// Each handler maps a manager property name to the lobby properties derived from it; a Games
    /// change refreshes EnteredTournaments because that list is filtered through the game
    /// summaries.
    /// </summary>
    void Awake()
    {
        _tournamentManager = CommonServiceFactory.GetService<TournamentManager>();
        _tournamentManager.OnPropertyChanged += (propertyName) =>
        {
            if (propertyName == "Tournaments")
            {
                RaisePropertyChanged("Tournaments", Tournaments);
                RaisePropertyChanged("EnteredTournaments", EnteredTournaments);
            }

            if (propertyName == "Seasons")
            {
                RaisePropertyChanged("Trophies", Trophies);
                RaisePropertyChanged("AvgScore", AvgScore);
                RaisePropertyChanged("GamesPlayed", GamesPlayed);
            }
        };

        _eventManager = CommonServiceFactory.GetService<EventManager>();
        _eventManager.OnPropertyChanged += (propertyName) =>
        {
            if (propertyName == "Marquees")
            {
                RaisePropertyChanged("Marquees", Marquees);
            }

            if (propertyName == "Rewards")
            {
                RaisePropertyChanged("Rewards", Rewards);
            }
        };
        
        _fastPlayManager = CommonServiceFactory.GetService<FastPlayManager>();
        _fastPlayManager.OnPropertyChanged += (propertyName) =>
        {
            if (propertyName == "FastPlayTiers" || propertyName == "RecentEntries")
            {
                RaisePropertyChanged("FastPlay", FastPlay);
                RaisePropertyChanged("CompletedFastPlays", CompletedFastPlays);
                RaisePropertyChanged("EnteredFastPlays", EnteredFastPlays);
            }
        };
        
        _gamesManager = CommonServiceFactory.GetService<GamesManager>();
        _gamesManager.OnPropertyChanged += (propertyName) =>
        {
            if (propertyName == "Games")
            {
                RaisePropertyChanged("EnteredTournaments", EnteredTournaments);
            }
        };

        // Only links whose host is game are handled, and paths are compared case-insensitively.
        // For a tournament or fast-play link, a details screen opens when the id query value is
        // present and found; a missing or unknown id falls back to pushing the lobby itself.
        DomainEvents.RegisterDomainEventHandler<DeepLinkRequestedEvent>((evt) =>
        {
            if (evt.Uri.Host == "game")
            {
                if (evt.Uri.AbsolutePath.Equals("/tournament/lobby/open", StringComparison.OrdinalIgnoreCase))
                {
                    CommonServiceFactory.GetService<RootViewStack>().Push(this);
                }
                else if (evt.Uri.AbsolutePath.Equals("/tournament/open", StringComparison.OrdinalIgnoreCase))
                {
                    bool tournamentFound = false;

                    string tournamentId = null;
                    if (evt.QueryParameters.TryGetValue("tournamentid", out tournamentId))
                    {
                        tournamentFound = CommonServiceFactory.GetService<TournamentManager>().EnterTournamentDetails(tournamentId);
                    }
                    
                    if (!tournamentFound)
                    {
                        CommonServiceFactory.GetService<RootViewStack>().Push(this);
                    }
                }
                else if (evt.Uri.AbsolutePath.Equals("/fastPlay/open", StringComparison.OrdinalIgnoreCase))
                {
                    bool tierFound = false;

                    string tierId = null;
                    if (evt.QueryParameters.TryGetValue("tierid", out tierId))
                    {
                        tierFound = CommonServiceFactory.GetService<FastPlayManager>().EnterFastPlayDetails(tierId);
                    }

                    if (!tierFound)
                    {
                        CommonServiceFactory.GetService<RootViewStack>().Push(this);
                    }
                }
            }
        });
    }

    public override void HandleSegueComplete()
    {
        base.HandleSegueComplete();
        
        // This is a workaround becuase Push will eventually lead to ViewModel.onEnable being called. 
        // If this is done in OnEnable, another TransitionInComplete is called. This leads to this file being segued twice. 
        // To prevent this, we hook off the event on HandleSegueComplete that is called after a segue into view has been completed.
        if (!isActiveAndEnabled)
        {
            return;
        }
        
        CommonServiceFactory.GetService<FtueManager>().CheckFtue(ScreenTrigger.Tournament, false);

        // The context is sent as lowercase text, for example ShowContext.EventLobby becomes
        // eventlobby.
        DomainEvents.Raise(new TournamentLobbyShownEvent {Context = Context.ToString().ToLowerInvariant()});
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        RaiseAllPropertiesChanged();

        StartCoroutine(RefreshTimerCor());
    }

    /// <summary>
    /// Re-raises SeasonEndLabel once a second so its countdown ticks, and stops when the object is
    /// no longer active in the hierarchy; OnEnable starts a new loop each time.
    /// </summary>
    private IEnumerator RefreshTimerCor()
    {
        while(gameObject.activeInHierarchy)
        {
            RaisePropertyChanged("SeasonEndLabel", SeasonEndLabel);
            yield return new WaitForSeconds(1);
        }
    }
        
    /// <summary>
    /// Registers this instance with CommonServiceFactory, the same factory the managers are fetched
    /// from.
    /// </summary>
    public void OnLoaded()
    {
        CommonServiceFactory.Register(this);
    }

    public string SeasonEndLabel
    {
        get
        {
            if(_tournamentManager != null && _tournamentManager.ActiveSeason != null)
            {
                // Time left is measured against the approximate server clock; an end date 2 days 3
                // hours after server time gives a 2.03:00:00 span, which FriendlyText formats.
                TimeSpan endTime = _tournamentManager.ActiveSeason.Season.EndDate - NetworkService.ApproximateServerTime;
                return string.Format(LocalizationManager.GetString("TournamentSeasonEndLabel", "Season Ends In: {0}", "Displayed at the top of the my summary section of tournaments"), endTime.FriendlyText());
            }
            // Empty when there is no manager or no active season.
            return string.Empty;
        }
    }


    public bool HasActiveSeason {
        get
        {
            if(_tournamentManager != null)
                return _tournamentManager.ActiveSeason != null;
            return false;
        }
    }
    
    public bool HasMarquees
    {
        get { return _hasMarquees;}
    }
    
    /// <summary>
    /// HasMarquees is raised only after a caller iterates to the end, so a consumer that stops
    /// early never triggers it.
    /// </summary>
    public IEnumerable<MarqueeModel> Marquees
    {
        get
        {
            if(_eventManager != null)
            {
                foreach (var marquee in _eventManager.Marquees)
                {
                    _hasMarquees = true;
                    yield return marquee;
                }
                RaisePropertyChanged("HasMarquees", HasMarquees);
            }
        }
    }

    public bool HasTournaments
    {
        get { return _hasTournaments;}
    }
    
    /// <summary>
    /// Sorted ascending by entry cost quantity, e.g. costs 50, 0, 10 come out as 0, 10, 50. ToList
    /// fixes that order before any tournament is yielded.
    /// </summary>
    public IEnumerable<ClientTournamentDto> Tournaments
    {
        get
        {
            var sortedTournaments = _tournamentManager.ActiveTournaments
                .OrderBy(dto => _tournamentManager.GetTournamentCostQuantity(dto))
                .ToList();

            foreach (var tournament in sortedTournaments)
            {
                _hasTournaments = true;
                yield return tournament;
            }

            RaisePropertyChanged("HasTournaments", HasTournaments);
        }
    }
    
    public bool HasFastPlay
    {
        get { return _hasFastPlay;}
    }

    /// <summary>
    /// Tiers are ordered by the quantity needed for the next entry, cheapest first, in the same way
    /// as Tournaments.
    /// </summary>
    public IEnumerable<SitAndGoTierModel> FastPlay
    {
        get
        {
            var sortedFastPlays = _fastPlayManager.FastPlayTiers
                .OrderBy(dto => dto.NextEntryCommodityQuantity)
                .ToList();

            foreach (var tournament in sortedFastPlays)
            {
                _hasFastPlay = true;
                yield return tournament;
            }
            RaisePropertyChanged("HasFastPlay", HasFastPlay);
        }
    }

    public bool HasRewardsOrHistory
    {
        get { return _hasRewardsOrHistory; }
    }
    
    public bool HasRewards
    {
        get { return _hasRewards;}
    }
    public IEnumerable<RewardInboxEntryModel> Rewards
    {
        get
        {
            if(_eventManager != null)
            {
                foreach (var reward in _eventManager.UnclaimedRewards)
                {
                    // Only commodity, given-commodity and tournament-reward items are listed;
                    // other unclaimed item types are skipped and do not set either flag.
                    if (reward.ItemType == RewardInboxItemType.Commodity ||
                        reward.ItemType == RewardInboxItemType.GivenCommodity ||
                        reward.ItemType == RewardInboxItemType.TournamentReward)
                    {
                        _hasRewardsOrHistory = true;
                        _hasRewards = true;
                        yield return reward;
                    }
                }
                RaisePropertyChanged("HasRewardsOrHistory", HasRewardsOrHistory);
                RaisePropertyChanged("HasRewards", HasRewards);
            }
        }
    }

    public IEnumerable<SitAndGoPlayerModel> CompletedFastPlays
    {
        get
        {
            if (_fastPlayManager != null)
            {
                foreach (var fastPlay in _fastPlayManager.RecentEntries)
                {
                    // A completed fast play counts only when an active season exists and its entry
                    // date falls between the season's start and end, inclusive at both ends.
                    if (fastPlay.Status == SitAndGoStatus.Complete &&
                        _tournamentManager != null &&
                        _tournamentManager.ActiveSeason != null &&
                        _tournamentManager.ActiveSeason.Season != null &&
                        fastPlay.EntryDate >= _tournamentManager.ActiveSeason.Season.StartDate &&
                        fastPlay.EntryDate <= _tournamentManager.ActiveSeason.Season.EndDate)
                    {
                        _hasRewardsOrHistory = true;

                        yield return fastPlay;
                    }
                }
                RaisePropertyChanged("HasRewardsOrHistory", HasRewardsOrHistory);
            }
        }
    }
    
    public IEnumerable<TournamentHistoryModel> CompletedTournaments
    {
        get
        {
            if(_tournamentManager != null)
            {
                foreach (var tournament in _tournamentManager.TournamentHistory.NullSafeEnumerable())
                {
                    // Completed tournaments are kept only if they started within the active
                    // season's start and end dates, inclusive.
                    if (tournament.TournamentMetadata.Status == TournamentStatus.Completed &&
                        _tournamentManager.ActiveSeason != null &&
                        _tournamentManager.ActiveSeason.Season != null &&
                        tournament.TournamentMetadata.Start >= _tournamentManager.ActiveSeason.Season.StartDate &&
                        tournament.TournamentMetadata.Start <= _tournamentManager.ActiveSeason.Season.EndDate
                        && tournament.TournamentMetadata.Start <= _tournamentManager.ActiveSeason.Season.EndDate)
                        {
                            _hasRewardsOrHistory = true;
                            yield return tournament;
                        }
                }
                RaisePropertyChanged("HasRewardsOrHistory", HasRewardsOrHistory);
            }
        }  
    }
    
    public bool HasPending
    {
        get { return _hasPending;}
    }
    
    public IEnumerable<ClientTournamentDto> EnteredTournaments
    {
        get
        {
            // Walks game summaries rather than the tournament list. A summary tied to a tournament
            // whose game is over is looked up by id and yielded when that tournament has no end or
            // ends after the current server time, so finished plays in still-running tournaments
            // show as pending.
            foreach (var tournament in _gamesManager.GameSummaries)
            {
                if (tournament.TournamentId != null &&
                    tournament.IsGameOver == true)
                {
                    var enteredDto = _tournamentManager.GetDto(tournament.TournamentId);

                    if (enteredDto != null && enteredDto.TournamentMetadata != null
                        && (enteredDto.TournamentMetadata.End.HasValue == false ||
                        enteredDto.TournamentMetadata.End.Value > NetworkService.ApproximateServerTime))
                    {
                        _hasPending = true;
                        yield return enteredDto;
                    }
                }
            }
            RaisePropertyChanged("HasPending", HasPending);
        }
    }

    public IEnumerable<SitAndGoPlayerModel> EnteredFastPlays
    {
        get
        {
            foreach (var fastPlay in _fastPlayManager.RecentEntries)
            {
                // Only active entries count as pending; completed ones appear in
                // CompletedFastPlays instead.
                if (fastPlay.Status == SitAndGoStatus.Active)
                {
                    _hasPending = true;
                    yield return fastPlay;
                }
            }
            RaisePropertyChanged("HasPending", HasPending);
        }
    }

    public string Trophies
    {
        get
        {
            if(_tournamentManager != null && _tournamentManager.ActiveSeason != null && _tournamentManager.ActiveSeason.Player != null)
            {
                return _tournamentManager.ActiveSeason.Player.TotalRewards.ToString();
            }
            // Placeholder shown while there is no active season player data; AvgScore and
            // GamesPlayed use the same fallback.
            return "--";
        }
    }

    public string AvgScore
    {
        get
        {
            if(_tournamentManager != null && _tournamentManager.ActiveSeason != null && _tournamentManager.ActiveSeason.Player != null)
            {
                // The int cast drops the fraction, so an average of 187.9 shows as 187.
                return ((int)_tournamentManager.ActiveSeason.Player.AverageScore).ToString();
            }
            return "--";
        }

    }

    public string GamesPlayed
    {
        get
        {
            if(_tournamentManager != null && _tournamentManager.ActiveSeason != null && _tournamentManager.ActiveSeason.Player != null)
            {
                return _tournamentManager.ActiveSeason.Player.TotalEntries.ToString();
            }
            return "--";
        }
    }

    /// <summary>
    /// Acts only after Rewards has been enumerated with at least one qualifying reward, since
    /// HasRewards is set there. It then scrolls the rewards section into view and raises the click
    /// trigger.
    /// </summary>
    public void ClaimPrize()
    {
        if (HasRewards && _rewardsSection != null)
        {
            _rewardsSection.BeginScroll(false);
            RaiseTrigger("TournamentClickSFX");
        }
    }

    /// <summary>
    /// Marks the season leaderboard as opened before loading its scene. The callback receives the
    /// loaded view model, sets it to tournament seasons and pushes it onto the root view stack.
    /// </summary>
    public void SeasonLeaderboard()
    {
        if (_tournamentManager != null)
        {
            RaiseTrigger("TournamentClickSFX");
            _tournamentManager.HasOpenedSeasonLeaderboardMenu = true;
            CommonServiceFactory.GetService<SceneLoader>().LoadSceneForViewModel<SeasonsLeaderboardViewModel>(
                (vm) =>
                {
                    vm.SeasonDisplayType = SeasonsLeaderboardViewModel.SeasonType.Tournament;
                        CommonServiceFactory.GetService<RootViewStack>().Push(vm);
                });
        }
    }

}
