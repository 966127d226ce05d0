/*
 * Backs the main menu screen. On Start it looks up the shared managers through
 * CommonServiceFactory and subscribes to their change events, then re-raises its own derived
 * properties: game lists, active towers, the tournament entry, suggested matches and invitable
 * friends. Most of these handlers only raise while the screen is visible. Transition callbacks set
 * _isTransitioning, so ShowBannerAds stays false until HandleSegueComplete clears it; that method
 * also checks FTUE, requests a suggested user at most once per 60 seconds and refreshes every
 * property for a logged-in menu on top of the stack. Navigation methods raise a trigger and push
 * the target view onto the RootViewStack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dice.Client;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using RentaFen;
using UnityEngine;
using TorneVik.Client;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

public class MainMenuViewModel : ViewModel
{
    /// <summary>
    /// Makes the new-game NUX coroutine start only on the first OnEnable; later enables skip it.
    /// </summary>
    private bool _firstOpen = true;
    private RootViewStack _rootViewStack;
    private GamesManager _gamesManager;
    private TowersManager _towersManager;
    private FacebookManager _facebookManager;
    private TournamentManager _tournamentManager;
    private SuggestedUsersManager _suggestedUsersManager;
    private FtueManager _ftueManager;
    /// <summary>
    /// One shared instance, handed out through YourActiveDMSComparer so tower cells are matched by
    /// tower id.
    /// </summary>
    private TowerInfoComparer _towerInfoComparer = new TowerInfoComparer();
    private Views _views;
    /// <summary>
    /// Flipped on each logged-in OnWillTransitionIn; while it is true, SetNewGameSubtitle first
    /// tries the Facebook-based text, so that text is attempted on every other appearance.
    /// </summary>
    private bool _newGameSubtitleToggle;
    /// <summary>
    /// Stays empty until SetNewGameSubtitle runs; while empty, NewGameSubtitle returns the default
    /// localized text instead.
    /// </summary>
    private string _newGameSubtitle = string.Empty;
    /// <summary>
    /// True from OnWillTransitionIn or OnWillTransitionOut until HandleSegueComplete; while set,
    /// ShowBannerAds is false.
    /// </summary>
    private bool _isTransitioning;
    private bool _deleteShown;
    /// <summary>
    /// Starting at float.MinValue makes Time.time minus this value exceed 60 on the first completed
    /// segue, so the first check always requests a suggested user.
    /// </summary>
    private float _previousSuggestNewUserTime = float.MinValue;

    protected override void Start()
    {
        base.Start();

        // Services are resolved here, so the properties that null-check a manager return empty or
        // false results until Start has run.
        _rootViewStack = CommonServiceFactory.GetService<RootViewStack>();
        _gamesManager = CommonServiceFactory.GetService<GamesManager>();
        _towersManager = CommonServiceFactory.GetService<TowersManager>();
        _tournamentManager = CommonServiceFactory.GetService<TournamentManager>();
        _ftueManager = CommonServiceFactory.GetService<FtueManager>();
        _facebookManager = CommonServiceFactory.GetService<FacebookManager>();
        _views = CommonServiceFactory.GetService<Views>();

        // Ad availability changes refresh ShowBannerAds whether or not the menu is visible.
        TorneVik.Client.Services.DomainEvents.RegisterDomainEventHandler<AdsAvailabilityChangedEvent>((evt) => RaisePropertyChanged("ShowBannerAds", ShowBannerAds));

        _towersManager.OnPropertyChanged += propertyName =>
        {
            if (IsVisible && propertyName == "Towers")
            {
                RaisePropertyChanged("YourActiveDMS", YourActiveDMS);
            }
        };

        // Any games manager change, whatever the property name, re-raises every game-list property
        // and the flags derived from them while visible.
        _gamesManager.OnPropertyChanged += (propertyName) =>
        {
            if (IsVisible)
            {
                RaisePropertyChanged("YourTurnGames", YourTurnGames);
                RaisePropertyChanged("TheirTurnGames", TheirTurnGames);
                RaisePropertyChanged("PendingCompletedGames", PendingCompletedGames);
                RaisePropertyChanged("FinishedGames", FinishedGames);
                RaisePropertyChanged("ShowEdit", ShowEdit);
                RaisePropertyChanged("HasAnyTheirTurnGames", this.HasAnyTheirTurnGames);
            }
        };

        _ftueManager.OnPropertyChanged += propertyName =>
        {
            // FTUE is rechecked only when the Lessons list changes, the menu is visible and
            // HasFinishedNewGameNUX is true; HandleSegueComplete applies the same NUX condition.
            if (propertyName == "Lessons" && IsVisible && NewUserExperienceManager.HasFinishedNewGameNUX)
            {
                _ftueManager.CheckFtue(ScreenTrigger.ShowMainMenu);
            }
        };


        _tournamentManager.OnPropertyChanged += propertyName =>
        {
            if (IsVisible && propertyName == "Tournaments")
            {
                RaisePropertyChanged("HasFreeTournamentEntry", HasFreeTournamentEntry);
            }
        };

        _suggestedUsersManager = CommonServiceFactory.GetService<SuggestedUsersManager>();
        // Unlike the other handlers, this one raises without checking IsVisible.
        _suggestedUsersManager.OnPropertyChanged += suggestedUserProperty => {
            if (suggestedUserProperty == "SuggestedUsers" || suggestedUserProperty == "MatchOfTheDayUser")
            {
                RaisePropertyChanged("HasSuggestedMatch", HasSuggestedMatch);
                RaisePropertyChanged("ShowPlayYourBuddiesCell", ShowPlayYourBuddiesCell);
            }
        };

        _facebookManager.OnPropertyChanged += (propertyName) =>
        {
            if (propertyName == "InvitableFriends")
            {
                RaisePropertyChanged("InvitableFriends", InvitableFriends);
            }
        };
    }

    protected virtual void OnLoaded()
    {
        // Registers this instance with CommonServiceFactory so it can be found as a service.
        CommonServiceFactory.Register(this);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        if (_firstOpen)
        {
            StartCoroutine(WaitForStartNewGameNUX());
            _firstOpen = false;
        }

        // Every enable leaves edit mode: the delete buttons are hidden, and the Edit/Done header
        // text is re-raised to match.
        ShowDelete = false;
        RaisePropertyChanged("EditGames", EditGames);
    }

    public override void HandleSegueComplete()
    {
        base.HandleSegueComplete();
        // The flag is cleared before ShowBannerAds is raised, so the banner can reappear once the
        // segue has ended.
        _isTransitioning = false;

        RaisePropertyChanged("ShowBannerAds", ShowBannerAds);

        UserService userService = CommonServiceFactory.GetService<UserService>();
        // Only a logged-in menu that is the current top of the root stack does the follow-up work
        // below.
        if (userService.IsLoggedIn && _rootViewStack.Current == this)
        {
            if (_ftueManager != null && this.isActiveAndEnabled && NewUserExperienceManager.HasFinishedNewGameNUX)
            {
                _ftueManager.CheckFtue(ScreenTrigger.ShowMainMenu);
            }
            // Throttles suggestions. With the last request at 50 and Time.time at 100, 50 is not
            // over 60, so nothing is sent; at 111 the check passes and the time is recorded.
            if (Time.time - _previousSuggestNewUserTime > 60f)
            {
                _previousSuggestNewUserTime = Time.time;
                _suggestedUsersManager.SuggestNewUser();
            }
            // Refreshes every bound property after the follow-up work.
            RaiseAllPropertiesChanged();
        }
    }

    public bool ShowBannerAds
    {
        get
        {
            // True only when AdsManager wants banner ads and this menu is visible and not
            // mid-transition.
            bool show = false;
			var manager = CommonServiceFactory.GetService<AdsManager>();
			if (manager.ShouldShowBannerAds) {
				show = !_isTransitioning && this.IsVisible;
			}
            return show;
        }
    }

    public override void OnWillTransitionIn()
    {
        base.OnWillTransitionIn();

        // The flag is set before raising, so the banner hides as soon as a transition begins.
        _isTransitioning = true;
        this.RaisePropertyChanged("ShowBannerAds", ShowBannerAds);

        // The subtitle is only recomputed for a logged-in user; otherwise the previous text stays.
        if (CommonServiceFactory.GetService<UserService>().IsLoggedIn)
        {
            _newGameSubtitleToggle = !_newGameSubtitleToggle;
            SetNewGameSubtitle();
        }
    }

    public override void OnWillTransitionOut()
    {
        base.OnWillTransitionOut();

        _isTransitioning = true;
        this.RaisePropertyChanged("ShowBannerAds", ShowBannerAds);

        ShowDelete = false;
        RaisePropertyChanged("EditGames", EditGames);
    }

    IEnumerator WaitForStartNewGameNUX()
    {
        // Polls once per frame until the NUX is ready. It then starts the NUX only for a logged-in
        // user; a logged-out user gets nothing and the coroutine ends.
        while (!NewUserExperienceManager.IsStartNewGameNUXReady) {
            yield return null;
        }

        UserService userService = CommonServiceFactory.GetService<UserService>();
        if (userService.IsLoggedIn)
        {
            NewUserExperienceManager.IsTutorial = false;
            NewUserExperienceManager.StartNewGameNUX();
            NewUserExperienceManager.HideIfViewNotActive(this);
        }
    }

    public void CreateGame()
    {
        // Without a CreateGameView nothing happens, not even NUX completion or the trigger.
        if (_views.CreateGameView != null)
        {
            NewUserExperienceManager.CompleteNewGameNUX(true);
            RaiseTrigger("CreateGame");
            _rootViewStack.Push(_views.CreateGameView);
        }
    }

    public void ShowEventLobby()
    {
        // The trigger fires even when EventsRewardsView is missing, unlike CreateGame.
        RaiseTrigger("ShowLobby");

        if (_views.EventsRewardsView != null)
        {
            _rootViewStack.Push(_views.EventsRewardsView);
        }
    }

    public void ShowTournamentLobby()
    {
        // Nothing is triggered or pushed unless the tournament lobby service is already
        // registered.
        if (CommonServiceFactory.ServiceExists<TournamentLobbyViewModel>())
        {
            RaiseTrigger("ShowTournamentLobby");

            TournamentLobbyViewModel tournamentLobbyViewModel = CommonServiceFactory.GetService<TournamentLobbyViewModel>();
            if (tournamentLobbyViewModel != null)
            {
                tournamentLobbyViewModel.Context = TournamentLobbyViewModel.ShowContext.MainMenu;
                _rootViewStack.Push(tournamentLobbyViewModel);
            }
        }
    }

    public void ShowDMSLobby()
    {
        RaiseTrigger("HeaderButton");

        // The push waits until an EventsDMSViewmodel service becomes available.
        ServiceUtility.WaitForService<EventsDMSViewmodel>(dmsLobby =>
        {
            _rootViewStack.Push(dmsLobby);
        });
    }

    public void ShowWeeklyChallengeLobby()
    {
        RaiseTrigger("ShowWeeklyChallengeLobby");
        WeeklyChallengeLobbyViewModel weeklyChallengeLobbyViewModel = CommonServiceFactory.GetService<Views>().WeeklyChallengeLobbyView;
        if (weeklyChallengeLobbyViewModel != null)
        {
            // When a WeeklyChallengeVisited lesson exists, the FTUE check runs in place of the
            // push; the lobby is pushed directly only when no such lesson is found.
            if (_ftueManager.GetFtueLesson(ScreenTrigger.WeeklyChallengeVisited) != null)
            {
                _ftueManager.CheckFtue(ScreenTrigger.WeeklyChallengeVisited);
            }
            else
            {
                _rootViewStack.Push(weeklyChallengeLobbyViewModel);
            }
        }
    }

    public void ShowSettings()
    {
        RaiseTrigger("FooterButton");

        if (CommonServiceFactory.GetService<UserService>().IsLoggedIn)
        {
            SceneLoader loader = CommonServiceFactory.GetService<SceneLoader>();
            // The settings scene is loaded first, and its view model is pushed from the callback.
            loader.LoadSceneForViewModel<SettingsViewModel>(settingsViewModel => {
                _rootViewStack.Push(settingsViewModel);
            });
        }
    }

    /// <summary>
    /// Builds the subtitle in three stages, with each later stage overriding the earlier ones: the
    /// Facebook text (only while the toggle is on), then the rematch text, then the default when
    /// nothing was set.
    /// </summary>
    private void SetNewGameSubtitle()
    {
        FacebookManager facebookManager = CommonServiceFactory.GetService<FacebookManager>();

        bool hasSetSubtitle = false;
        if (_newGameSubtitleToggle)
        {
            // Connected with friends shows the friend count. Connected with zero friends sets
            // nothing and falls through. Not connected shows the connect prompt.
            if (facebookManager.IsConnected)
            {
                if (facebookManager.Friends != null && facebookManager.Friends.NullSafeCount() > 0)
                {
                    _newGameSubtitle = LocalizationManager.GetString("FBConnectedNewGameSubtext")
                        .LeanFormat(facebookManager.Friends.Count());
                    hasSetSubtitle = true;
                }
            }
            else
            {
                _newGameSubtitle = LocalizationManager.GetString("FBNotConnectedNewGameSubtext");
                hasSetSubtitle = true;
            }
        }

        if (_gamesManager != null)
        {
            // The rematch check requires at least one finished, one your-turn and one their-turn
            // game; if any list is empty, it is skipped.
            if (_gamesManager.FinishedGames != null && 
                _gamesManager.FinishedGames.NullSafeCount() > 0 &&
                _gamesManager.YourTurnGames != null && 
                _gamesManager.YourTurnGames.NullSafeCount() > 0 &&
				_gamesManager.TheirTurnGames != null && 
                _gamesManager.TheirTurnGames.NullSafeCount() > 0)
            {
                // find a finished game we can create a rematch for
                GameInfoDto rematchableGame = null;
                // Takes the first finished game that is not a tournament, sit-and-go or local game
                // and did not end with PLAYER2_QUIT_YOU_KILLED.
                foreach (GameInfoDto gameInfoDto in _gamesManager.FinishedGames)
                {
                    if (string.IsNullOrEmpty(gameInfoDto.TournamentId) &&
	                    !gameInfoDto.SitAndGoTierId.HasValue &&
	                    !gameInfoDto.IsLocalGame() &&
	                    gameInfoDto.Status != GameStatus.PLAYER2_QUIT_YOU_KILLED)
                    {
                        rematchableGame = gameInfoDto;
                        break;
                    }
                }

                if (rematchableGame != null)
                {
                    // find all current games
                    List<GameInfoDto> currentGames = new List<GameInfoDto>();
                    
                    // Current games use the same tournament, sit-and-go and local filters, but
                    // with no status filter.
                    foreach (GameInfoDto gameInfoDto in _gamesManager.YourTurnGames)
                    {
                        if (string.IsNullOrEmpty(gameInfoDto.TournamentId) && !gameInfoDto.SitAndGoTierId.HasValue && !gameInfoDto.IsLocalGame())
                        {
                            currentGames.Add(gameInfoDto);
                        }     
                    }
                    foreach (GameInfoDto gameInfoDto in _gamesManager.TheirTurnGames)
                    {
                        if (string.IsNullOrEmpty(gameInfoDto.TournamentId) && !gameInfoDto.SitAndGoTierId.HasValue && !gameInfoDto.IsLocalGame())
                        {
                            currentGames.Add(gameInfoDto);
                        }
                    }

                    // The non-empty checks above ran on the unfiltered lists, so filtering can
                    // still leave this empty; in that case no rematch text is set.
                    if (!currentGames.IsNullOrEmpty())
                    {
                        // check if there are any with the same opponent
                        bool hasCreatedRematchGame = true;
                        
                        // Cleared when any current game has the rematch game's opponent. For
                        // example, a finished game and a their-turn game both against user 7 mean
                        // no rematch text.
                        foreach (GameInfoDto gameInfoDto in currentGames)
                        {
                            if (gameInfoDto.OpponentUserId == rematchableGame.OpponentUserId)
                            {
                                hasCreatedRematchGame = false;
                            }
                        }

                        if (hasCreatedRematchGame)
                        {
                            // The rematch text replaces any Facebook subtitle chosen above.
                            _newGameSubtitle = LocalizationManager.GetString("RematchNewGameCellSubtext").LeanFormat(rematchableGame.OpponentName);
                            hasSetSubtitle = true;
                        }
                    }
                }
            }
        }

        if (!hasSetSubtitle)
        {
            _newGameSubtitle = LocalizationManager.GetString("NewMatchesNewGameSubtext");
        }

        RaisePropertyChanged("NewGameSubtitle", NewGameSubtitle);
    }

    public string NewGameSubtitle
    {
        get
        {
            if (string.IsNullOrEmpty(_newGameSubtitle))
            {
                // Covers the time before SetNewGameSubtitle has ever run.
                return LocalizationManager.GetString("NewMatchesNewGameSubtext", "New Matches for you!", "Shown on new game cell in the main menu as one of the available options");
            }

            return _newGameSubtitle;
        }
    }

    public void ShowHelp()
    {
        RaiseTrigger("FooterButton");

        // A logged-out user still fires the trigger but gets no help screen.
        if (!CommonServiceFactory.GetService<UserService>().IsLoggedIn)
        {
            return;
        }

        MojoApplication.StartApplicationCoroutine(ShowFAQ());
    }

    IEnumerator ShowFAQ()
    {
        // After the 0.1 second delay, help is only shown if no transition is in progress.
        yield return new WaitForSeconds(0.1f);
        if (!IsTransitioning)
        {
            HelpshiftManager.ShowHelp();
        }
    }

    public IEnumerable<GameInfoDto> YourTurnGames
    {
        get
        {
            // Returns an empty sequence before Start resolves the games manager; the same applies
            // to the other game lists below.
            if (this._gamesManager == null)
            {
                return Enumerable.Empty<GameInfoDto>();
            }

            return this._gamesManager.YourTurnGames;
        }
    }

    public IEnumerable<TowerInfoModel> YourActiveDMS
    {
        get
        {
            if (this._towersManager == null)
            {
                return Enumerable.Empty<TowerInfoModel>();
            }

            // Keeps towers that have been played and whose master challenge was attempted. The
            // query is lazy, so it re-reads the Towers list each time it is enumerated.
            return this._towersManager.Towers.Where(tower => !tower.Status.NeverPlayed && 
                                                             tower.Status.MasterChallengeStatus != MasterChallengeStatus.NEVER_ATTEMPTED);
        }
    }

    public IEqualityComparer<object> YourActiveDMSComparer
    {
        get
        {
            return this._towerInfoComparer;
        }
    }

    public IEnumerable<GameInfoDto> TheirTurnGames
    {
        get
        {
            if (this._gamesManager == null)
            {
                return Enumerable.Empty<GameInfoDto>();
            }

            return this._gamesManager.TheirTurnGames;
        }
    }

    public bool HasAnyTheirTurnGames
    {
        get
        {
            bool hasAny = false;
            // Stops at the first element, so it reports non-empty without walking the whole
            // sequence.
            foreach (var g in this.TheirTurnGames)
            {
                hasAny = true;
                break;
            }
            return hasAny;
        }
    }

    public IEnumerable<GameInfoDto> PendingCompletedGames
    {
        get
        {
            if (this._gamesManager == null)
            {
                return Enumerable.Empty<GameInfoDto>();
            }

            return this._gamesManager.PendingCompletedGames;
        }
    }

    public IEnumerable<GameInfoDto> FinishedGames
    {
        get
        {
            if (this._gamesManager == null)
            {
                return Enumerable.Empty<GameInfoDto>();
            }

            return this._gamesManager.FinishedGames;
        }
    }

    public IEnumerable<object> InvitableFriends
    {
        get
        {
            return this._facebookManager.InvitableFriends.Select(f => (object)f);
        }
    }

    public bool HasFreeTournamentEntry
    {
        get
        {
            if (this._tournamentManager == null)
            {
                return false;
            }

            // A free entry exists exactly when GetFreeDaily returns a tournament.
            ClientTournamentDto dto = this._tournamentManager.GetFreeDaily();
            return dto != null;
        }
    }

    public bool HasSuggestedMatch
    {
        get
        {
            return this._suggestedUsersManager != null && this._suggestedUsersManager.AreSuggestedUsersAvailable;
        }
    }

    public bool ShowPlayYourBuddiesCell
    {
        get
        {
            // Shown only when Facebook is not connected and there is no match-of-the-day user; it
            // is also false before Start resolves the suggested users manager.
            return !CommonServiceFactory.GetService<FacebookManager>().IsConnected && 
                   this._suggestedUsersManager != null &&
                   this._suggestedUsersManager.MatchOfTheDayUser == null;
        }
    }

    public bool ShowEdit
    {
        get
        {
            // The Edit button appears only when there is at least one finished game.
            return !FinishedGames.NullSafeEmpty();
        }
    }

    public bool ShowDelete
    {
        get
        {
            return _deleteShown;
        }
        set
        {
            // Raises on every assignment, even when the value is unchanged.
            _deleteShown = value;
            RaisePropertyChanged("ShowDelete", ShowDelete);
        }
    }

    public void ToggleEdit()
    {
        // Flips delete mode and re-raises the header so it switches between Edit and Done.
        ShowDelete = !_deleteShown;
        RaisePropertyChanged("EditGames", EditGames);
    }

    public string EditGames
    {
        get
        {
            // Shows Done while the delete buttons are visible and Edit otherwise.
            if (_deleteShown)
            {
                return LocalizationManager.GetString("DoneGamesHeader", "Done", "Button text for hiding the delete button for finished game cells");
            }
            else
            {
                return LocalizationManager.GetString("EditGamesHeader", "Edit", "Button text for showing the delete button for finished game cell");
            }
        }
    }

    /// <summary>
    /// Treats two nulls as equal. Tower models are equal when their Tower ids match; any other
    /// object, or a model without a Tower, is unequal to everything, even itself.
    /// </summary>
    public class TowerInfoComparer : IEqualityComparer<object>
    {
        public bool Equals(object x, object y)
        {
            if (x == null && y == null) return true;
            if (x == null || y == null) return false;

            TowerInfoModel xTower = x as TowerInfoModel;
            TowerInfoModel yTower = y as TowerInfoModel;
            if (xTower != null && yTower != null && xTower.Tower != null && yTower.Tower != null)
            {
                return xTower.Tower.Id == yTower.Tower.Id;
            }

            return false;
        }

        /// <summary>
        /// Hashes by Tower.Id so models that compare equal share a hash; other objects use their
        /// own hash.
        /// </summary>
        public int GetHashCode(object obj)
        {
            TowerInfoModel tower = obj as TowerInfoModel;
            if (tower != null && tower.Tower != null)
            {
                return tower.Tower.Id.GetHashCode();
            }

            return obj.GetHashCode();
        }
    }
}
