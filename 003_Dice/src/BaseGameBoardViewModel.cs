/*
 * Runs the dice game board for the device player: it tracks the five dice, which dice are held,
 * where the turn is in its roll sequence and which score category is pending, and passes that
 * state to the cell view models, child view models and domain events. Setting Game resets all
 * per-turn state and asks GamesManager for cached roll data, which LoadGameRollData copies back
 * in. RollLogic then draws each new die face from DevicePlayer.RolledDice, records the roll in the
 * player's ClientGameState and writes a snapshot back to the cache. PlayDice scores a category
 * through _categoryJudges, and SubmitTurn runs ScoreTurn and then the PostSubmitTurnEffects
 * coroutine, which plays animations and decides whether an interstitial ad comes before the
 * end-of-turn flow. Start subscribes to service property changes and domain events, so the board
 * updates when outside state changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RentaFen;
using Opencoding.CommandHandlerSystem;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;
using Dice.Client.DiceMasters;
using Dice.Client;
using RollCategory = TorneVik.Dice.Common.RollCategory;
using Roll = TorneVik.Dice.Common.Roll;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.UI;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Economy;
using Dice.Client.LocalDtos;

public class BaseGameBoardViewModel : ViewModel
{
    /// <summary>
    /// Number of turns in a game. TurnsRemaining subtracts State.TurnCount from it, and the
    /// GameBoard arrays that RollLogic creates have one slot per turn, thirteen in all.
    /// </summary>
    protected const int MaxTurns = 13;
    /// <summary>
    /// Sizes the dice arrays below. RollLogic, the all-held check and the scoring methods also
    /// index dice 0 to 4 directly, so changing this value alone does not resize that logic.
    /// </summary>
    protected const int NumDice = 5;
    /// <summary>
    /// Used twice: as the wait before UpdateRollPlayAnimationState in UpdatePlayerDice, and as the
    /// wait before the score animation in DelayForSubmitTurnEffect.
    /// </summary>
    private const float DelayForSubmitTurnEffectInSeconds = 0.2f;
    /// <summary>
    /// DelayForLuckyDiceAnimation waits this many seconds. DelayForSubmitTurnEffect also adds it to
    /// the wait before an interstitial when the lucky dice buff is active.
    /// </summary>
    private const float xpAnimationDuration = 2.2f;

    [SerializeField]
    protected DieSkinHolder _dieSkin;
    [SerializeField]
    protected DieSkinHolder _opponentDieSkin;

    [SerializeField]
    protected RollPlayAnimationViewModel _rollPlayAnimationVM;

    protected Sprite _opponentProfilePicture;
    protected Sprite _opponentVanityFrame;
    /// <summary>
    /// Filled lazily by the Cells property. Some methods read the field directly, so they depend on
    /// Cells having been accessed earlier, which Start does through RefreshGameBoard.
    /// </summary>
    protected GameBoardCellViewModel[] _cells;

    protected Game _game;
    protected Sprite _playerProfilePicture;
    protected Sprite _playerVanityFrame;
    /// <summary>
    /// Null until a category is chosen through PlayDice; CanSubmit and HasScored depend on it. Each
    /// scoring judge also writes its own category here, so evaluating a judge changes this field.
    /// </summary>
    protected RollCategory? _scoreType;
    /// <summary>
    /// Holds the result of the last judge evaluated, including the 50-point bonus when PlayDice
    /// added it. DelayForSubmitTurnEffect reads it to pick score sounds.
    /// </summary>
    protected int _score;
    /// <summary>
    /// Set when a roll beyond the third consumed a bonus roll. It is stored in the cached
    /// GameRollData, and LoadGameRollData restores it and derives _usedTurnBonus from it.
    /// </summary>
    protected bool _usedBonusRoll;
    /// <summary>
    /// Offset into DevicePlayer.RolledDice for the next rolled faces. Each held die adds one when
    /// it is first held after a roll, and each unheld die adds one at every roll after the first,
    /// so the sum always points past the faces already consumed.
    /// </summary>
    protected int _numDieUsed;
    protected bool _isSubmittingTurn;
    protected bool _isBonusRoll;
    /// <summary>
    /// Set when the sequence number passes 2. UsedBonusRoll exposes this field, not _usedBonusRoll.
    /// </summary>
    protected bool _usedTurnBonus;
    /// <summary>
    /// When true, PlayDice adds 50 to whatever category is scored. Set only when five equal dice
    /// appear while the FiveOfAKind slot already holds a positive score.
    /// </summary>
    protected bool _hasYahtzeeBonus;
    protected bool _isUsingTripleReplay;
    /// <summary>
    /// False from the Game setter until LoadGameRollData runs. CanRoll and the second wait in
    /// RollOpponentDiceDefferred both depend on it, so player rolls stay blocked until the cache
    /// lookup answers.
    /// </summary>
    protected bool _loadedCachedRolls;
    protected bool _hasLoadedOpponentDieSkin;
    protected bool _hasLoadedPlayerDieSkin;
    protected bool _waitingForOpponentRollAnim;
    protected bool _transitionSegueComplete;
    protected bool _waitingForPlayerRollAnim;
    protected bool _waitingToShowEoto;
    protected bool _waitingToShowInterstitial;
    protected GamesManager _gamesManager;
    protected RankedPlayManager _rankedPlayManager;
    protected TournamentManager _tournamentManager;
    protected TowersManager _towersManager;
    protected SuggestedUsersManager _suggestedUsersManager;
    protected AdsManager _adsManager;
    protected OnboardingManager _onboardingManager;

    protected bool _showHelpDropDown;
    /// <summary>
    /// The last game id that was neither null nor "0". Cached roll data is keyed by it, and it
    /// keeps its value when Game is set to null.
    /// </summary>
    protected string _universalGameID;

    /// <summary>
    /// Holds the number of turns the device player has with unread messages.
    /// </summary>
    private int _unreadMessageCount;
    /// <summary>
    /// Compared with _universalGameID in the Game setter to detect a switch between games, which
    /// asks for a scroll to the upper section.
    /// </summary>
    protected string _previousGameID;
    private bool _hasRaisedGameOver;
    protected bool _disableRollValidation;
    private bool _isModalActive;
    private bool _isTransitioningOut;
    /// <summary>
    /// Recorded in ScoreTurn for non-local games only: the pending cell's device player score, plus
    /// 50 when that cell has the bonus.
    /// </summary>
    private int _pendingScore;
    /// <summary>
    /// Taken at the end of the Game setter. ScoreTurn checks it so that the upper-bonus trigger
    /// fires only on the turn that crosses the threshold.
    /// </summary>
    private bool _hadUpperBonusBeforeTurn;
    /// <summary>
    /// Kept so RollLogic can unregister the back-button handler while a bonus-roll NUX runs and
    /// register it again from the NUX callback.
    /// </summary>
    private IDomainEventHandler<HardwareBackEvent> _backButtonHandler;
    private GameBoardCellViewModel _scoredCell;
    private InvitableFriendDto _invitableFriend;
    protected bool _scrollToUpperOnNextEnable = false;
    private bool _xpFlyingShow = false;
    private string _rollState;

    [SerializeField]
    protected float _dieRollAnimationDuration = 0.2f;
    /// <summary>
    /// Position in the turn's roll sequence: -1 before the first roll, then 0, 1 and 2 after the
    /// first, second and third rolls, and 3 after the extra bonus roll. RollLogic refuses to go
    /// past 3.
    /// </summary>
    protected int _currentRollSequenceNumber = -1;
    /// <summary>
    /// Face value of each held die, with 0 meaning not held. HoldDie copies the current face in, so
    /// holding a die that has not been rolled (face 0) still reads as not held here.
    /// </summary>
    protected int[] _heldDice = new int[NumDice];
    /// <summary>
    /// Current face of each die, with 0 meaning not rolled yet. DevicePlayerHasRolled and the
    /// five-of-a-kind checks treat any zero as "no dice".
    /// </summary>
    protected int[] _currentValues = new int[NumDice];
    /// <summary>
    /// Whether each die has already been counted into _numDieUsed by HoldDie. This stops repeated
    /// hold toggles from counting the same die twice, and the all-held check in RollLogic reads it.
    /// </summary>
    protected bool[] _heldCountedDice = new bool[NumDice];
    /// <summary>
    /// Maps each category to a scorer over _currentValues. Each scorer also overwrites _scoreType
    /// and _score, so evaluating one changes the pending state.
    /// </summary>
    protected Dictionary<RollCategory, Func<int>> _categoryJudges = new Dictionary<RollCategory, Func<int>>();
    protected int _playerLevel = 1;
    /// <summary>
    /// Cleared by DelayForSubmitTurnEffect so the dice disappear after a submit even though
    /// _currentValues still holds faces; UpdatePlayerDice and RollLogic set it again.
    /// </summary>
    private bool _showPlayerDice = true;


    #region Initialization Functions

    /// <summary>
    /// Registers this instance as the service for BaseGameBoardViewModel, so it can be looked up
    /// through CommonServiceFactory.
    /// </summary>
    protected virtual void OnLoaded()
    {
        CommonServiceFactory.Register<BaseGameBoardViewModel>(this);
    }

    protected override void Start()
    {
        base.Start();

        // Top categories are scored by ScoreTop with the face number; ScoreTop casts number - 1 to
        // RollCategory, so Ones through Sixes are the ordinals 0 to 5.
        _categoryJudges = new Dictionary<RollCategory, Func<int>>
        {
            { RollCategory.Ones, () => ScoreTop(1) },
            { RollCategory.Twos, () => ScoreTop(2) },
            { RollCategory.Threes, () => ScoreTop(3) },
            { RollCategory.Fours, () => ScoreTop(4) },
            { RollCategory.Fives, () => ScoreTop(5) },
            { RollCategory.Sixes, () => ScoreTop(6) },
            { RollCategory.ThreeOfAKind, ScoreThreeOfAKind },
            { RollCategory.FourOfAKind, ScoreFourOfAKind },
            { RollCategory.FiveOfAKind, ScoreFiveOfAKind },
            { RollCategory.Chance, ScoreChance },
            { RollCategory.FullHouse, ScoreFullHouse },
            { RollCategory.LargeStraight, ScoreLargeStraight },
            { RollCategory.SmallStraight, ScoreSmallStraight },
        };

        // Runs before the services are fetched. It calls LoadImages only when _game is already
        // set, and otherwise just binds every cell to _game and clears its score.
        RefreshGameBoard();

        _onboardingManager = CommonServiceFactory.GetService<OnboardingManager>();
        _gamesManager = CommonServiceFactory.GetService<GamesManager>();
        _adsManager = CommonServiceFactory.GetService<AdsManager>();

        _suggestedUsersManager = CommonServiceFactory.GetService<SuggestedUsersManager>();
        // Promo properties are re-raised only while the board is active and visible, except the
        // rematch promo, which is raised on every SuggestedUsers change.
        _suggestedUsersManager.OnPropertyChanged += delegate(string propertyName)
        {
            if (propertyName == "MatchOfTheDayUser" && isActiveAndEnabled && IsVisible)
            {
                RaisePropertyChanged("ShowMatchOfTheDayPromo", ShowMatchOfTheDayPromo);
            }
            if (propertyName == "SuggestedUsers")
            {
                RaisePropertyChanged("ShowRematchPromo", ShowRematchPromo);
            }
        };

        _tournamentManager = CommonServiceFactory.GetService<TournamentManager>();
        _tournamentManager.OnPropertyChanged += delegate(string propertyName)
        {
            if (propertyName == "Tournaments" && isActiveAndEnabled && IsVisible)
            {
                RaisePropertyChanged("ShowTournamentPromo", ShowTournamentPromo);
            }
        };

        _towersManager = CommonServiceFactory.GetService<TowersManager>();
        _towersManager.OnPropertyChanged += delegate(string propertyName)
        {
            if (propertyName == "Towers" && isActiveAndEnabled && IsVisible)
            {
                RaisePropertyChanged("ShowDMSPromo", ShowDMSPromo);
            }
        };

        _rankedPlayManager = CommonServiceFactory.GetService<RankedPlayManager>();
        _rankedPlayManager.OnPropertyChanged += delegate(string propertyName)
        {
            if (propertyName == "SeasonsUpdated" && isActiveAndEnabled && IsVisible)
            {
                RaisePropertyChanged("ShowDiceDuelsPromo", ShowDiceDuelsPromo);
            }
        };

        // A pushed update for the open game replaces Game through its setter, which resets turn
        // state and reloads cached rolls. The handler is skipped while the board transitions out,
        // and RaiseGameOverEvent fires only once per show.
        DomainEvents.RegisterDomainEventHandler<DomainEntityReceivedEvent<Game>>(delegate(DomainEntityReceivedEvent<Game> evt)
        {
            if (_game != null && evt.Entity.GameId == _game.GameId && isActiveAndEnabled && IsVisible && !_isTransitioningOut)
            {
                Game = evt.Entity;
                RaiseGameOverEvent();
            }
        });

        // The returned handler is stored in _backButtonHandler so RollLogic can remove it and add
        // it back around the bonus-roll NUX.
        _backButtonHandler = DomainEvents.RegisterDomainEventHandler<HardwareBackEvent>(delegate(HardwareBackEvent evt)
        {
            if (!NewUserExperienceManager.IsTutorial && this.IsActiveAndOnTopOfViewStack())
            {
                NavigateBack();
            }
        });

        DomainEvents.RegisterDomainEventHandler<AdsAvailabilityChangedEvent>(delegate(AdsAvailabilityChangedEvent evt)
        {
            if (this.IsActiveAndOnTopOfViewStack())
            {
                RaiseAllPropertiesChanged();
            }
        });

        // Inventory changes can alter the bonus-roll and triple replay displays, so their bindings
        // are refreshed and the roll button state is recomputed.
        DomainEvents.RegisterDomainEventHandler<InventoryItemUpdatedEvent>(delegate(InventoryItemUpdatedEvent evt)
        {
            if (IsVisible)
            {
                RaisePropertyChanged("TripleReplayRollsRemaining", TripleReplayRollsRemaining);
                RaisePropertyChanged("HaveBonusRolls", HaveBonusRolls);
                RaisePropertyChanged("ShowBonusRollButtons", ShowBonusRollButtons);
                RaisePropertyChanged("RollsRemaining", RollsRemaining);
                RaisePropertyChanged("ShowNoRollsButtons", ShowNoRollsButtons);
                RaisePropertyChanged("BonusRollInventory", BonusRollInventory);
                UpdateRollPlayAnimationState();
            }
        });

        // After a turn in a phantom game, the friend set through InvitableFriend is shown the
        // invite-sent view.
        DomainEvents.RegisterDomainEventHandler<PlayedTurnEvent>(delegate(PlayedTurnEvent evt)
        {
            if (IsVisible && isActiveAndEnabled && _game != null && _game.IsPhantom && _invitableFriend != null)
            {
                InviteSentViewModel.Show(_invitableFriend);
            }
        });

        // The end-of-turn wait set in ScoreTurn is released here once an interstitial ad finishes.
        DomainEvents.RegisterDomainEventHandler<InterstitialAdShowFinishedEvent>(delegate(InterstitialAdShowFinishedEvent evt)
        {
            IsWaitingToShowEoto = false;
        });

        RegisterVersionChangeHandler(delegate(VersionUpdatedEvent evt)
        {
            RaisePropertyChanged("OpponentNameWithPresence", OpponentNameWithPresence);
        });

        DomainEvents.RegisterDomainEventHandler<ModalActiveEvent>(delegate(ModalActiveEvent evt)
        {
            IsModalActive = evt.IsActive;
        });

        // On login with a game open and visible, Game is set to null, which runs the setter's full
        // reset of the per-turn state.
        DomainEvents.RegisterDomainEventHandler<UserLoggedInEvent>(delegate(UserLoggedInEvent evt)
        {
            if (gameObject.activeInHierarchy && IsVisible && _game != null)
            {
                Game = null;
            }
        });
    }

    public int CurrentRollSequenceNumber { get { return _currentRollSequenceNumber; } }

    public bool IsModalActive
    {
        get { return _isModalActive; }
        set
        {
            _isModalActive = value;
            RaisePropertyChanged("IsModalActive", value);
        }
    }

    /// <summary>
    /// Clears the once-per-show game-over guard before pushing the board onto the root view stack.
    /// </summary>
    public virtual void Show(bool ignoreOngoingTransition = false)
    {
        _hasRaisedGameOver = false;
        CommonServiceFactory.GetService<RootViewStack>().Push(this, false, true, ignoreOngoingTransition);
        IsVisible = true;
    }

    /// <summary>
    /// Fetches the child cells from the hierarchy on first use and again whenever the cached array
    /// is empty.
    /// </summary>
    protected GameBoardCellViewModel[] Cells
    {
        get
        {
            if (_cells == null || _cells.Length == 0)
            {
                _cells = GetComponentsInChildren<GameBoardCellViewModel>();
            }
            return _cells;
        }
    }

    public InvitableFriendDto InvitableFriend
    {
        get { return _invitableFriend; }
        set { _invitableFriend = value; }
    }

    /// <summary>
    /// Opponent's turn takes precedence. Outside the tutorial, the four bonus-related roll states
    /// show the bonus inventory subheader; every other case is Default.
    /// </summary>
    public virtual SubheaderStateType SubheaderState
    {
        get
        {
            if (!IsPlayerTurn && !IsGameOver)
            {
                return SubheaderStateType.OpponentTurn;
            }

            if (!NewUserExperienceManager.IsTutorial)
            {
                if (RollState == RollStateType.TripleReplay ||
                    RollState == RollStateType.BuyWatch ||
                    RollState == RollStateType.BuyPlay ||
                    RollState == RollStateType.BonusRoll)
                {
                    return SubheaderStateType.BonusRollInventory;
                }
            }

            return SubheaderStateType.Default;
        }
    }

    public virtual Game Game
    {
        get { return _game; }
        set
        {
            // Unsubscribes from the old game before switching, so a replaced game no longer
            // triggers refreshes on this board.
            if (_game != null)
            {
                _game.OnPropertyChanged -= HandleGamePropertyChanged;
            }
            // Children get OnGameChanged only when switching from one game to a different one, not
            // when going from null to a game or back.
            if (_game != null && value != null && _game.GameId != value.GameId)
            {
                BroadcastMessage("OnGameChanged", null, SendMessageOptions.DontRequireReceiver);
            }
            _game = value;
            if (_game != null)
            {
                _game.OnPropertyChanged += HandleGamePropertyChanged;
                // A null or "0" id leaves _universalGameID as it was, so cached rolls stay keyed
                // to the last real id.
                if (_game.GameId != null && _game.GameId != "0")
                {
                    _universalGameID = _game.GameId;
                }
            }
            if (_universalGameID != _previousGameID)
            {
                //the game has changed so on next enable we want to scroll to the scores
                ScrollToUpperSectionOnNextEnable();
            }
            _previousGameID = _universalGameID;
            // Resets all per-turn state, including held and current dice and the sequence number
            // back to -1. RaiseHeldDiceChanged then sends the all-unheld state to listeners.
            _showHelpDropDown = false;
            _usedBonusRoll = false;
            _isBonusRoll = false;
            _usedTurnBonus = false;
            _currentRollSequenceNumber = -1;
            _numDieUsed = 0;
            Array.Clear(_heldDice, 0, _heldDice.Length);
            Array.Clear(_currentValues, 0, _currentValues.Length);
            Array.Clear(_heldCountedDice, 0, _heldCountedDice.Length);
            RaiseHeldDiceChanged();
            _scoreType = null;
            if (_game != null)
            {
                _playerLevel = _game.DevicePlayer.Level;
            }
            CommonServiceFactory.GetService<CommodityAssetManager>().ReleaseDiceTextures();
            if (gameObject.activeInHierarchy && IsVisible)
            {
                UpdatePlayerDice();
            }
            // The setter can run before Start has fetched the service, so GamesManager is resolved
            // here if needed.
            if (_gamesManager == null)
            {
                _gamesManager = CommonServiceFactory.GetService<GamesManager>();
            }
            // Roll input stays blocked until LoadGameRollData is called back. That callback
            // restores the sequence number, dice and held state for _universalGameID.
            _loadedCachedRolls = false;
            if (_game != null)
            {
                _gamesManager.GetGameRollsData(_universalGameID, LoadGameRollData);
            }
            ClearAllScores();
            CloseAllTooltips();
            CloseOptions();
            // StartCoroutine needs an active object, so images and the deferred dice replay start
            // only when the board is enabled. HandleSegueComplete starts them again later.
            if (isActiveAndEnabled && _game != null)
            {
                LoadImages();
                StartCoroutine(RollOpponentDiceDefferred());
            }
            RefreshAllProperties();
            // Records whether the upper bonus was held before this turn, so ScoreTurn can trigger
            // the bonus effect only on the crossing turn.
            _hadUpperBonusBeforeTurn = PlayerUpperBonus > 0;
        }
    }

    /// <summary>
    /// Replays the last dice without animation after a game loads. The first stage waits for the
    /// opponent skin and the segue, then shows the opponent's last roll; the second waits for the
    /// player skin and cached rolls, then shows the player's dice.
    /// </summary>
    protected IEnumerator RollOpponentDiceDefferred(bool fromSegue = false)
    {
        // Only one replay runs at a time. A second start, such as the one from
        // HandleSegueComplete, exits at once while the first is still waiting, so its fromSegue
        // value is not used in that case.
        if (_waitingForOpponentRollAnim)
        {
            yield break;
        }

        _waitingForOpponentRollAnim = true;

        while (!_hasLoadedOpponentDieSkin || !_transitionSegueComplete)
        {
            yield return null;
        }

        if (_game != null)
        {
            // The opponent's last roll is shown when nobody is logged in or when it is the
            // logged-in user's turn, since the opponent then moved last.
            if (!CommonServiceFactory.GetService<UserService>().IsLoggedIn || _game.CurrentPlayerId == CommonServiceFactory.GetService<UserService>().User.Id)
            {
                if (_game.OpponentPlayer != null && _game.OpponentPlayer.LastRoll != null && _game.OpponentPlayer.LastRoll.Dice != null)
                {
                    RaiseMessageToChildViewModels("PlayerRolled", new PlayerRolledEvent { Game = _game, DieSkin = _opponentDieSkin, Rolls = _game.OpponentPlayer.LastRoll.Dice, SkipAnimation = true, FromSegue = fromSegue });
                }
            }
        }

        // The flag is cleared before the player-dice wait, so a new replay may start while this
        // one still waits for the player skin and cached rolls.
        _waitingForOpponentRollAnim = false;

        while (!_hasLoadedPlayerDieSkin || !_loadedCachedRolls || _dieSkin == null) // make sure sprites created before animating, also wait for cached rolls, so 0 rolls don't get passed to player dice 
        {
            yield return null;
        }

        // Checking the first die is enough, because every roll fills all five faces. A board with
        // no rolled dice sends nothing.
        if (_currentValues != null && _currentValues[0] != 0) //Spot for Player, if they dont have dice we dont raise the event
        {
            DomainEvents.Raise(new PlayerRollsSkipAnimEvent { SkipRollAnimation = true, HeldDice = _heldDice });           

            RaiseMessageToChildViewModels("PlayerRolled",new PlayerRolledEvent
            {
                IsDevicePlayer = true,
                Game = _game,
                DieSkin = _dieSkin,
                Rolls = _currentValues,
                SkipAnimation = true
            });
        }
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets whether or not the player has rolled the first roll of their turn.
    /// </summary>
    /// <value>
    /// <c>true</c> if the player has rolled the disce this turn; otherwise, <c>false</c>
    /// </value>
    public virtual bool DevicePlayerHasRolled
    {
        // Returns true when any die has a nonzero face, unless the dice were hidden after a
        // submit.
        get
        {
            //we want to hide the player dice if were showing them with the scoreboard celebration still.
            if(!_showPlayerDice)
            {
                return false;
            }
            
            foreach (int die in _currentValues)
            {
                if (die > 0)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public virtual bool IsGameOver
    {
        get { return _game != null && _game.IsGameOver; }
    }

    public bool IsTournament
    {
        // A game counts as a tournament when it has a tournament id or a sit-and-go tier.
        get { return _game != null && (_game.TournamentId != null || _game.SitAndGoTierId.HasValue); }
    }

    #endregion

    /// <summary>
    /// Only a null property name, taken as "everything changed", causes a refresh; named changes
    /// are ignored here.
    /// </summary>
    protected void HandleGamePropertyChanged(string propertyName)
    {
        if (propertyName == null)
        {
            RefreshAllProperties();
        }
    }

    protected virtual bool IsScrollable
    {
        get { return true; }
    }

    /// <summary>
    /// Completes the entry transition. Setting the flag releases RollOpponentDiceDefferred's first
    /// wait; the method then rebinds cells, starts the replay and sets the turn animation without
    /// transitions.
    /// </summary>
    public override void HandleSegueComplete()
    {
        base.HandleSegueComplete();
        _transitionSegueComplete = true;

        if (gameObject.activeInHierarchy && IsVisible)
        {
            UpdatePlayerDice();
            RaisePropertyChanged("ShowNextGames", ShowNextGames);
            _hasRaisedGameOver = false;
            if (_game != null)
            {
                if (!NewUserExperienceManager.IsTutorial && _scrollToUpperOnNextEnable && !IsTournament)
                {
                    // Scrolls the first cell into view once per game switch, for non-tournament
                    // boards outside the tutorial.
                    if (_cells.Count() > 0 && IsScrollable)
                    {
                        _cells[0].BeginScrollTo(0.5f);
                    }
                    _scrollToUpperOnNextEnable = false;
                }

                // The PvP start moment is raised only for a game with no moves yet in which the
                // device player has not rolled.
                if (_game.GameMode == GameMode.Pvp && string.IsNullOrEmpty(_game.LastMove) && !DevicePlayerHasRolled)
                {
                    DomainEvents.Raise(new MomentEvent { MomentType = "MomentTypePvpGameStart" });
                }

                RefreshGameBoard();
                StartCoroutine(RollOpponentDiceDefferred(true));
            }
            RaisePropertyChanged();
            if (IsGameOver && !IsTournament)
            {
                // The game-over event is delayed by one second, and called by name through Invoke.
                Invoke("RaiseGameOverEvent", 1.0f); //allow time for the proceed button
            }
            if (IsPlayerTurn)
            {
                RaiseTrigger("DevicePlayerTurn-NoAnim");
            }
            else
            {
                RaiseTrigger("OpponentTurn-NoAnim");
            }
        }
    }

    /// <summary>
    /// The roll or play state is recomputed after the short submit delay, while the dice are made
    /// visible at once.
    /// </summary>
    public void UpdatePlayerDice()
    {
        StartCoroutine(UpdateRollPlayAnimationStateDeferred(DelayForSubmitTurnEffectInSeconds));
        _showPlayerDice = true;
        RaisePropertyChanged("DevicePlayerHasRolled", DevicePlayerHasRolled);
    }

    public void ScrollToUpperSectionOnNextEnable()
    {
        _scrollToUpperOnNextEnable = true;
    }

    public override void OnWillTransitionIn()
    {
        base.OnWillTransitionIn();
        // Resets the segue and transition-out flags each time the board comes in, so the deferred
        // dice replay waits for this transition's segue.
        _transitionSegueComplete = _isTransitioningOut = false;
        AudioManager audioManager = CommonServiceFactory.GetService<AudioManager>();
        if (!string.IsNullOrEmpty(audioManager.DefaultBackgroundStreamingSound))
        {
            audioManager.FadeOutStreaming(audioManager.DefaultBackgroundStreamingSound);
        }
    }

    public override void OnWillTransitionOut()
    {
        base.OnWillTransitionOut();
        _isTransitioningOut = true;
        AudioManager audioManager = CommonServiceFactory.GetService<AudioManager>();
        if (!string.IsNullOrEmpty(audioManager.DefaultBackgroundStreamingSound))
        {
            audioManager.FadeInStreaming(audioManager.DefaultBackgroundStreamingSound);
        }
    }

    /// <summary>
    /// Raises GameOverEvent at most once until Show or HandleSegueComplete resets the guard. It
    /// queues a low-priority inventory refresh first, whose failure is only logged.
    /// </summary>
    protected virtual void RaiseGameOverEvent()
    {
        if (IsGameOver && !_hasRaisedGameOver)
        {
            // Request a inventory update to see if new rewards were received.
            NetworkRequest getInventoryRequest = CommonServiceFactory.GetService<InventoryService>().UpdateInventory(delegate (Error error) 
            {
                if(error != null)
                {
                    Debug.LogWarning("Failed to update inventory from PvP Game Consequence view:" + error);
                }
            }, NetworkRequestPriority.DontCare);
            NetworkService.QueueNetworkRequest(getInventoryRequest);

            DomainEvents.Raise(new GameOverEvent { Game = _game });
            _hasRaisedGameOver = true;
        }
    }

    /// <summary>
    /// With cellsOnly, images are not reloaded; each cell is still rebound to _game and has its
    /// score cleared.
    /// </summary>
    protected virtual void RefreshGameBoard(bool cellsOnly = false)
    {
        if (!cellsOnly && _game != null)
        {
            LoadImages();
        }

        for (int i = 0; i < Cells.Length; i++)
        {
            Cells[i].Game = _game;
            Cells[i].ClearScore();
        }
    }

    public bool HasGame { get { return _game != null; } }

    /// <summary>
    /// Sets default pictures and frames at once, then replaces them as asynchronous loads finish.
    /// Only the opponent skin flag is reset here; the player skin flag stays as a previous load
    /// left it.
    /// </summary>
    protected virtual void LoadImages(bool isTutorial = false)
    {
        _hasLoadedOpponentDieSkin = false;
        _playerProfilePicture = CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(_game.DevicePlayer.UserId);
        RaisePropertyChanged("PlayerProfilePicture", PlayerProfilePicture);
        if (DynamicImages.PlayerTempProfileSprite != null)
        {
            _playerProfilePicture = DynamicImages.PlayerTempProfileSprite;
        }
        else
        {
            StartCoroutine(LoadPlayerProfilePicture(_game.DevicePlayer, delegate(Sprite texture)
            {
                _playerProfilePicture = texture;
                RaisePropertyChanged("PlayerProfilePicture", PlayerProfilePicture);
            }));
        }

        _playerVanityFrame = CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
        RaisePropertyChanged("PlayerVanityFrame", PlayerVanityFrame);

        VanityItemManager vim = CommonServiceFactory.GetService<VanityItemManager>();
        StartCoroutine(vim.GetEquippedCommodityKeyFromDomain("VanityFrames", delegate(string key)
        {
            vim.LoadVanityFrameSpriteFromCommodityKey(key, delegate(Sprite texture)
            {
                _playerVanityFrame = texture;
                RaisePropertyChanged("PlayerVanityFrame", PlayerVanityFrame);
            });
        }));

        string commodityKey = CommonServiceFactory.GetService<VanityItemManager>().GetEquippedVanityItem("VanityDice").CommodityKey;
        StartCoroutine(CommonServiceFactory.GetService<CommodityAssetManager>().GetDiceSkinSprite(commodityKey, false, delegate (Sprite[] textures)
        {
            bool textureValid = false;

            if (textures != null)
            {
                foreach (Sprite texture in textures)
                {
                    // An 8 by 8 texture is treated as a failed download: it is logged,
                    // textureValid is set and the skin is not replaced. The loaded flag is set in
                    // every case, so the dice replay never waits forever on a failed load.
                    if (texture.texture.height == 8 && texture.texture.width == 8)
                    {
                        Debug.LogWarning("Failed to load texture " + texture.texture.name + " so vanity dice won't be visible");
                        textureValid = true;
                        break;
                    }
                }

                if (!textureValid && _dieSkin != null)
                {
                    _dieSkin.SetSkin(textures);
                }
            }
            _hasLoadedPlayerDieSkin = true;
        }));

        // Tutorial boards skip every opponent image.
        if (!isTutorial)
        {
            _opponentProfilePicture = CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(_game.OpponentPlayer.UserId);
            RaisePropertyChanged("OpponentProfilePicture", OpponentProfilePicture);

            StartCoroutine(LoadPlayerProfilePicture(_game.OpponentPlayer, delegate (Sprite texture)
            {
                _opponentProfilePicture = texture;
                RaisePropertyChanged("OpponentProfilePicture", OpponentProfilePicture);
            }));

            _opponentVanityFrame = CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
            RaisePropertyChanged("OpponentVanityFrame", OpponentVanityFrame);

            // When no holder is assigned, one is created with the default dice sprites, so the
            // opponent dice always have a skin.
            if (_opponentDieSkin == null)
            {
                _opponentDieSkin = new DieSkinHolder();
                _opponentDieSkin.SetSkin(CommonServiceFactory.GetService<StaticImages>().DefaultDiceSkinSprite);
            }

            CommonServiceFactory.GetService<VanityItemManager>().LoadVanityFrameSprite(_game.OpponentPlayer.EquippedVanityItems, delegate(Sprite texture)
            {
                _opponentVanityFrame = texture;
                RaisePropertyChanged("OpponentVanityFrame", OpponentVanityFrame);
            });

            commodityKey = _game.OpponentPlayer.EquippedVanityItems.GetCommodityKeyForVanityDice();
            StartCoroutine(CommonServiceFactory.GetService<CommodityAssetManager>().GetDiceSkinSprite(commodityKey, true, delegate (Sprite[] textures)
            {
                // A null sprite array counts the same as a failed texture: the opponent skin stays
                // as it was, and the loaded flag is still set.
                bool textureValid = textures == null;
                foreach (Sprite texture in textures ?? new Sprite[0])
                {
                    if (texture != null && texture.texture != null && texture.texture.height == 8 && texture.texture.width == 8)
                    {
                        textureValid = true;
                    }
                }
                if (!textureValid && _opponentDieSkin != null)
                {
                    _opponentDieSkin.SetSkin(textures);
                }
                _hasLoadedOpponentDieSkin = true;
            }));
        }
    }

    #region Control State

    /// <summary>
    /// Returns to the main menu unless a turn submission is in progress. A visible five-of-a-kind
    /// overlay is also told to continue, whether or not the board popped.
    /// </summary>
    public virtual void NavigateBack()
    {
        RaiseTrigger("HeaderButton");
        if (!_isSubmittingTurn)
        {
            var viewStack = CommonServiceFactory.GetService<RootViewStack>();

            viewStack.Pop(CommonServiceFactory.GetService<Views>().MainMenu);
        }

        FiveOfKindOverlayViewModel fiveOfKind = GetComponentInChildren<FiveOfKindOverlayViewModel>();
        if (fiveOfKind != null && fiveOfKind.isActiveAndEnabled)
        {
            fiveOfKind.KeepPlaying();
        }
    }

    public bool ShowHelpDropDown { get { return _showHelpDropDown; } }

    /// <summary>
    /// True only for a non-tournament, non-fast-play game whose second player is present and either
    /// has a real user id (not -1) or belongs to a local game.
    /// </summary>
    public bool HasOpponent
    {
        get
        {
            return _game != null && !_game.IsTournament && !_game.IsFastPlay && _game.Player2 != null
                       ? (_game.Player2.UserId != -1 || _game.IsLocalGame())
                       : false;
        }
    }

    #endregion

    #region Turn Logic

    /// <summary>
    /// A die reads as held when its stored value is nonzero, so toggling a held die releases it and
    /// toggling a free die holds it.
    /// </summary>
    public virtual void ToggleDieHeld(int index)
    {
        HoldDie(index, _heldDice[index] == 0);
    }

    /// <summary>
    /// Updates the held value and the die-used count, then caches a snapshot. For example, after
    /// the first roll (sequence 0, 5 faces read), holding 2 dice gives _numDieUsed 2; the next roll
    /// adds the 3 free dice to reach 5 and reads RolledDice[5..7]. Before any roll, holding marks
    /// the die counted without changing the count.
    /// </summary>
    public virtual void HoldDie(int index, bool isHeld)
    {
        if (isHeld)
        {
            _heldDice[index] = _currentValues[index];
            //only count the die held if we havent already
            if (!_heldCountedDice[index])
            {
                //only count die as used if we've already rolled and we are holding dice
                if (_currentRollSequenceNumber != -1)
                {
                    _numDieUsed++;
                }
                _heldCountedDice[index] = true;
            }
        }
        else //clear this die from held
        {
            _heldDice[index] = 0;
            //only remove the die if we've already counted it
            if (_heldCountedDice[index])
            {
                //only remove die as used if we've already rolled and we are holding dice
                if (_currentRollSequenceNumber != -1)
                {
                    _numDieUsed--;
                }
                _heldCountedDice[index] = false;
            }

        }

        // The cache gets copies, so later changes to the live arrays do not alter the stored
        // GameRollData.
        int[] heldDiceClone = new int[_heldDice.Length];
        _heldDice.CopyTo(heldDiceClone, 0);
        int[] currentValuesClone = new int[_currentValues.Length];
        _currentValues.CopyTo(currentValuesClone, 0);
        bool[] currentHeldCountedDiceClone = new bool[_heldCountedDice.Length];
        _heldCountedDice.CopyTo(currentHeldCountedDiceClone, 0);

        GameRollData heldGameRoll = new GameRollData(_universalGameID, _currentRollSequenceNumber, _usedBonusRoll, _game.DevicePlayer, heldDiceClone, currentValuesClone, currentHeldCountedDiceClone, _numDieUsed);
        _gamesManager.UpdateCachedGameRolls(heldGameRoll);

        RaiseTrigger("Select" + index.ToString(CultureInfo.InvariantCulture));
        RaiseTrigger("HoldDie");
        RaiseHeldDiceChanged();
    }

    /// <summary>
    /// Converts held values to flags; a die held while still unrolled (face 0) is reported as not
    /// held.
    /// </summary>
    protected virtual void RaiseHeldDiceChanged()
    {
        bool[] diceHeld = new bool[_heldDice.Length];
        for (int i = 0; i < _heldDice.Length; i++)
        {
            diceHeld[i] = _heldDice[i] > 0;
        }
        DomainEvents.Raise(new PlayerHeldDiceChangedEvent { DiceHeld = diceHeld, isTutorial = false });
    }

    public virtual void SetValue(int index, int roll)
    {
        _currentValues[index] = roll;
    }

    /// <summary>
    /// TurnNumber is the turn currently being played: with State.TurnCount 4, TurnsRemaining is 9
    /// and TurnNumber is 13 - 9 + 1 = 5. Game details are added only when both players are present.
    /// </summary>
    protected virtual PlayedTurnEvent CreatePlayedTurnEvent()
    {
        PlayedTurnEvent evt = new PlayedTurnEvent { TurnNumber = (MaxTurns - TurnsRemaining) + 1 };

        if (_game != null && _game.DevicePlayer != null && _game.OpponentPlayer != null)
        {
            evt.GameId = _game.GameId;
            evt.IsLocalGame = _game.IsLocalGame();
            evt.PlayerDto = _game.DevicePlayer;
            evt.IsWinning = _game.DevicePlayer.Score > _game.OpponentPlayer.Score;
            evt.Game = this.Game;

            if (_scoredCell != null)
            {
                evt.DevicePlayerScore = _scoredCell.DevicePlayerScore;
                evt.HasYahtzeeBonus = _scoredCell.HasYahtzeeBonus;
                evt.IsUpperCell = _scoredCell.IsUpperCell();
            }
        }
        return evt;
    }

    public virtual bool IsSubmittingTurn
    {
        get { return _isSubmittingTurn; }
        protected set
        {
            // Every true-to-false change raises PlayedTurnEvent, including forfeit completion and
            // the no-score alert in ScoreTurn.
            if (_isSubmittingTurn && !value)
            {
                PlayedTurnEvent evt = CreatePlayedTurnEvent();
                evt.TurnNumber--; // subtract one since we submit the turn after releasing at the end of the WWL.
                DomainEvents.Raise(evt);
            }

            _isSubmittingTurn = value;
            // Navigation stays locked for as long as a submission is in progress.
            IsNavigationLocked = value;
            RaisePropertyChanged("IsSubmittingTurn", IsSubmittingTurn);
            RaisePropertyChanged("CanRoll", CanRoll);
            RaisePropertyChanged("CanSubmit", CanSubmit);
        }
    }

    public virtual bool IsWaitingToShowEoto
    {
        get
        {
            return _waitingToShowEoto;
        }
        set
        {
            _waitingToShowEoto = value;
            RaisePropertyChanged("IsWaitingToShowEoto", IsWaitingToShowEoto);
        }
    }

    public virtual bool IsBonusRoll
    {
        get { return _isBonusRoll; }
    }

    public virtual bool UsedTripleReplay
    {
        get
        {
            // With a do-over status present, the triple replay counts as used only after the turn
            // bonus was used and no do-overs remain available.
            if (_game != null && _game.DevicePlayer.DoOverStatus != null)
            {
                return UsedBonusRoll && _game.DevicePlayer.DoOverStatus.NumberAvailable == 0;
            }

            return UsedBonusRoll;
        }
    }

    public virtual bool IsTripleReplayTurn
    {
        // The triple replay point comes after the fourth roll (sequence 3), or after the third
        // when the player has no bonus rolls.
        get { return _currentRollSequenceNumber == 3 || (!HaveBonusRolls && _currentRollSequenceNumber == 2); }
    }

    public bool ShowTripleReplayButton
    {
        get
        {
            // All of these must hold: a do-over status exists, a bonus roll or a global free
            // do-over is available, it is the triple replay point, at least one do-over remains in
            // the game, and at least one is available.
            bool isTripleReplayEnabled = _game != null && _game.DevicePlayer.DoOverStatus != null && (HaveBonusRolls || _game.DevicePlayer.DoOverStatus.HasGlobalFreeDoOver) && IsTripleReplayTurn && _game.DevicePlayer.DoOverStatus.NumberRemainingInGame >= 1 && _game.DevicePlayer.DoOverStatus.NumberAvailable > 0;
            return isTripleReplayEnabled;
        }
    }

    public bool ShowBonusRollButtons
    {
        get { return HaveBonusRolls && !ShowTripleReplayButton; }
    }

    public bool ShowNoRollsButtons
    {
        get { return !HaveBonusRolls && !ShowTripleReplayButton; }
    }

    public virtual bool CanRoll
    {
        // Rolling needs no submission in progress, the device player's turn, cached rolls loaded
        // and the previous roll animation finished.
        get { return !IsSubmittingTurn && IsGamePlayable && _loadedCachedRolls && !_waitingForPlayerRollAnim; }
    }

    public virtual bool OfferBuyBonusRolls
    {
        // Buying is offered after the third roll (sequence 2), when _isBonusRoll is set, until the
        // bonus roll is used.
        get { return IsBonusRoll && _currentRollSequenceNumber < 3; }
    }

    public virtual bool CanSubmit
    {
        get { return !IsSubmittingTurn && IsGamePlayable && _scoreType.HasValue; }
    }

    public virtual bool IsFirstFiveOfKind
    {
        get
        {
            bool firstFiveOfKind = true;
            // With no board data, this reports true. An unscored slot (-1) or a zero score also
            // reports true, since only a positive FiveOfAKind score makes this false.
            if (_game != null && _game.DevicePlayer != null && _game.DevicePlayer.State != null && _game.DevicePlayer.State.GameBoard != null && _game.DevicePlayer.State.GameBoard.Length > 0)
            {
                firstFiveOfKind = _game.DevicePlayer.State.GameBoard[(int) TorneVik.Dice.Common.RollCategory.FiveOfAKind] <= 0;
            }
            return firstFiveOfKind;
        }
    }

    public Sprite PlayerLevel { get { return CommonServiceFactory.GetService<StaticImages>().LevelBadgeImageSprite(_playerLevel); } }
    public int DevicePlayerLevelNumber { get { return _playerLevel; } }
    public Color DevicePlayerBadgeTitleColor { get { return CommonServiceFactory.GetService<StaticImages>().GetBadgeTitleColorForLevel(_playerLevel); } }
    public virtual Sprite PlayerProfilePicture { get { return _playerProfilePicture; } }
    public virtual Sprite PlayerVanityFrame { get { return _playerVanityFrame; } }

    public virtual string PlayerName
    {
        get
        {
            if (_game == null)
            {
                return null;
            }

            var userService = CommonServiceFactory.GetService<UserService>();
            // A logged-in user's account name takes precedence over the game's display name.
            return userService != null && userService.IsLoggedIn ? userService.User.Name : _game.DevicePlayer.DisplayName;
        }
    }

    public virtual bool IsPlayerTurn { get { return _game != null && _game.CurrentPlayerId == _game.DevicePlayer.UserId && !IsGameOver; } }
    /// <summary>
    /// Beyond being the player's turn, a game with a game-over date is not playable.
    /// </summary>
    public virtual bool IsGamePlayable { get { return _game != null && IsPlayerTurn && !_game.GameOverDate.HasValue; } }
    public virtual int TotalPlayerScore { get { return _game == null ? 0 : _game.DevicePlayer.Score; } }
    public string OpponentName { get { return (_game == null) ? null : LocalizationManager.SwapSearchingText(_game.OpponentPlayer.Name); } }
    public string OpponentNameWithPresence { get { return (_game == null) ? null : LocalizationManager.SwapSearchingText(_game.OpponentPlayer.GetPresenceString() + _game.OpponentPlayer.Name); } }
    public virtual int OpponentUpperSubtotal { get { return (_game == null) ? 0 : (_game.OpponentPlayer.State != null) ? _game.OpponentPlayer.State.GetUpperScoreForBonus() : 0; } }
    /// <summary>
    /// Example: an opponent upper subtotal of 63 gives 35, while 62 gives 0.
    /// </summary>
    public virtual int OpponentUpperBonus { get { return (_game != null && _game.OpponentPlayer.State != null && _game.OpponentPlayer.State.GetUpperScoreForBonus() > 62) ? 35 : 0; } }
    public virtual int OpponentUpperTotal { get { return (_game != null && _game.OpponentPlayer.State != null) ? (_game.OpponentPlayer.State.GetUpperScore()) + OpponentUpperBonus : 0; } }
    public virtual int OpponentLowerTotal { get { return (_game != null && _game.OpponentPlayer.State != null) ? _game.OpponentPlayer.State.GetLowerScore() : 0; } }
    public virtual int TotalOpponentScore { get { return (_game == null) ? 0 : _game.OpponentPlayer.Score; } }

    public Sprite OpponentProfilePicture
    {
        get { return _opponentProfilePicture; }
        protected set
        {
            _opponentProfilePicture = value;
            RaisePropertyChanged("OpponentProfilePicture", OpponentProfilePicture);
        }
    }

    public Sprite OpponentVanityFrame { get { return _opponentVanityFrame; } }

    #endregion

    #region Chat

    public void OpenChat()
    {
        // The coroutine runs on the application object rather than this board, then opens chat
        // after one second only if the board is still on top and active.
        MojoApplication.StartApplicationCoroutine(OpenChatDeferred());
        ShowOptions = false;
        RaisePropertyChanged("ShowOptions", ShowOptions);
        RaisePropertyChanged("CanOpenOptions", CanOpenOptions);
    }

    IEnumerator OpenChatDeferred()
    {
        yield return new WaitForSeconds(1.0f);
        if (CommonServiceFactory.GetService<RootViewStack>().Current == this && gameObject.activeInHierarchy)
        {
            ChatButton();
        }
    }

    public void ChatButton()
    {
        // Clears the local unread count and marks the game's messages read before loading the chat
        // scene.
        UnreadMessageCount = 0;
        _gamesManager.MarkMessagesRead(_game.GameId);

        SceneLoader sceneLoader = CommonServiceFactory.GetService<SceneLoader>();

        sceneLoader.LoadSceneForViewModel<ChatViewModel>(delegate(ChatViewModel vm)
        {
            vm.Game = Game;

            var viewStack = CommonServiceFactory.GetService<RootViewStack>();

            viewStack.Push(vm, false, true);
        });
    }

    /// <summary>
    /// Each change raises the count and both derived properties, so bindings never show a
    /// mismatched count and flag.
    /// </summary>
    public int UnreadMessageCount
    {
        get { return _unreadMessageCount; }
        set
        {
            _unreadMessageCount = value;
            RaisePropertyChanged("HasUnreadMessages", HasUnreadMessages);
            RaisePropertyChanged("UnreadMessages", UnreadMessages);
            RaisePropertyChanged("UnreadMessageCount", value);
        }
    }

    public bool HasUnreadMessages { get { return _unreadMessageCount > 0; } }
    public string UnreadMessages { get { return _unreadMessageCount.ToString(); } }

    #endregion

    #region Menu

    public virtual bool ShowForfeitButton { get { return _game != null && HasOpponent && !_game.IsGameOver; } }

    /// <summary>
    /// Locks input with IsSubmittingTurn while the forfeit request runs. Success replaces Game when
    /// one is returned, then raises game over. Both success and failure unlock, and each unlock
    /// raises PlayedTurnEvent through the setter.
    /// </summary>
    public virtual void ForfeitButton()
    {
        RaiseTrigger("HeaderButton");
        if (_game.IsGameOver)
        {
            return;
        }

        IsSubmittingTurn = true;
        _gamesManager.ForfeitGame(_game, delegate(Game game)
        {
            if (game != null)
            {
                Game = game;
            }
            RaisePropertyChanged();
            RaiseGameOverEvent();
            IsSubmittingTurn = false;
        }, delegate
        {
            IsSubmittingTurn = false;
        });
        ShowOptions = false;
        RaisePropertyChanged("ShowOptions", ShowOptions);
        RaisePropertyChanged("CanOpenOptions", CanOpenOptions);
    }

    public void InfoButton()
    {
        RaiseTrigger("HeaderButton");
        DomainEvents.Raise(new GameplayHelpEvent());

        ShowOptions = false;
        RaisePropertyChanged("ShowOptions", ShowOptions);
        RaisePropertyChanged("CanOpenOptions", CanOpenOptions);
    }

    public void ShowChat()
    {
    }

    public bool ToggleScoreTips
    {
        // Score tips default to on when the preference is unset.
        get { return PlayerPrefs.GetInt("EnableScoreTips", 1) == 1; }
        set
        {
            RaiseTrigger("HeaderButton");
            PlayerPrefs.SetInt("EnableScoreTips", value ? 1 : 0);
            RaisePropertyChanged("ToggleScoreTips", ToggleScoreTips);
        }
    }

    public bool CanOpenOptions
    {
        get { return !ShowOptions; }
    }

    /// <summary>
    /// Plain auto-property; callers raise the ShowOptions and CanOpenOptions changes themselves, as
    /// CloseOptions and OpenOptions do.
    /// </summary>
    public bool ShowOptions { get; set; }

    public void CloseOptions()
    {
        ShowOptions = false;
        RaisePropertyChanged("ShowOptions", ShowOptions);
        RaisePropertyChanged("CanOpenOptions", CanOpenOptions);
    }

    public void OpenOptions()
    {
        ShowOptions = true;
        RaisePropertyChanged("ShowOptions", ShowOptions);
        RaisePropertyChanged("CanOpenOptions", CanOpenOptions);
    }

    #endregion

    #region Upper Bonus

    public bool ShowUpperBonusTooltip { get; set; }

    public void CloseUpperBonusTooltip()
    {
        ShowUpperBonusTooltip = false;
        RaisePropertyChanged("ShowUpperBonusTooltip", ShowUpperBonusTooltip);
    }

    public void OpenUpperBonusTooltip()
    {
        ShowUpperBonusTooltip = true;
        RaisePropertyChanged("ShowUpperBonusTooltip", ShowUpperBonusTooltip);
    }

    #endregion

    #region Promotion Methods

    /// <summary>
    /// True when another game is waiting on the player. A list holding only the current game gives
    /// false; two or more entries always give true.
    /// </summary>
    public bool HasOtherGames
    {
        get
        {
            int otherGamesCount = _gamesManager == null ? 0 : _gamesManager.YourTurnPVPGames.NullSafeCount();
            if (otherGamesCount == 0 || _game == null)
            {
                return false;
            }

            if (otherGamesCount == 1)
            {
                foreach (GameInfoDto gameInfo in _gamesManager.YourTurnPVPGames)
                {
                    if (gameInfo.GameId == _game.GameId)
                    {
                        return false;
                    }
                }
                return true;
            }

            return true;
        }
    }

    /// <summary>
    /// Gets the set of _game's that are your turn.
    /// </summary>
    /// <value>
    /// The set of games that are your turn.
    /// </value>
    public virtual IEnumerable<GameInfoDto> YourTurnGames
    {
        get { return _gamesManager == null ? Enumerable.Empty<GameInfoDto>() : _gamesManager.YourTurnPVPGames.NullSafeEnumerable(); }
    }

    public bool ShowPromos
    {
        // Promos show only when the player cannot act on this game and has no other game waiting.
        get { return _game != null && !IsGamePlayable && !HasOtherGames; }
    }

    public bool ShowDMSPromo
    {
        get { return _towersManager != null && _towersManager.Towers.NullSafeEnumerable().Any(x => x.IsActive()); }
    }

    public bool ShowDiceDuelsPromo
    {
        get { return _rankedPlayManager != null && _rankedPlayManager.ActiveSeason != null && _rankedPlayManager.ActiveSeason.Player.HasFreeAnte; }
    }

    public bool ShowTournamentPromo
    {
        get { return _tournamentManager != null && _tournamentManager.GetFreeDaily() != null; }
    }

    public bool ShowMatchOfTheDayPromo
    {
        get { return _suggestedUsersManager != null && _suggestedUsersManager.MatchOfTheDayUser != null; }
    }

    public bool ShowRematchPromo
    {
        get { return _suggestedUsersManager != null && _suggestedUsersManager.NonPromotedUsers.NullSafeCount() > 0; }
    }

    public virtual bool ShowNextGames
    {
        get
        {
            // Next games also show while an interstitial is pending, even on a playable board.
            return !IsGamePlayable || _waitingToShowInterstitial;
        }
    }

    #endregion

    #region Info

    /// <summary>
    /// Gets the number of turns remaining in the game.
    /// </summary>
    /// <value>
    /// The number of turns remaining in the game.
    /// </value>
    public virtual int TurnsRemaining
    {
        get
        {
            // With no game or no state, every turn counts as remaining.
            if (_game == null || _game.DevicePlayer.State == null)
            {
                return MaxTurns;
            }
            return MaxTurns - _game.DevicePlayer.State.TurnCount;
        }
    }

    public virtual string TurnsRemainingText
    {
        get { return LocalizationManager.GetString("TurnsRemainingText", "~ turns left", "Turns remaining text shown on gameboard").LeanFormat(TurnsRemaining); }
    }

    /// <summary>
    /// Builds the banner text. The name shown belongs to the player who is not current, since that
    /// player moved last; local games show LastMove as is, and others format the last roll's points
    /// and category.
    /// </summary>
    public virtual string LastTurnPlayed
    {
        get
        {
            if (_game == null) // No turn data for current player available
            {
                return null;
            }

            if (string.IsNullOrEmpty(_game.LastMove)) // _game just started or has yet to score its first turn
            {
                return _game.Status == TorneVik.Common.GameStatus.StatusWaitingForOpponent
                    ? LocalizationManager.GetString("FindingOpponent", "Currently finding you an opponent", "Detail text in game cells in the main menu")
                    : LocalizationManager.GetString("NoTurns", "No turns have been made", "Detail text in game cells in the main menu, shown in place of the opponent's last move");
            }

            if (_game.Status == TorneVik.Common.GameStatus.Resigned) // "Player Resigned" message
            {
                string currentPlayerName = (_game.CurrentPlayerId == _game.DevicePlayer.UserId)
                    ? _game.OpponentPlayer.DisplayName
                    : _game.DevicePlayer.DisplayName;
                return string.Format(LocalizationManager.GetString("PlayerResigned", "{0} resigned!", "Shown on the gameboard banner to display if one of the players resigned"), currentPlayerName);
            }

            // A non-local game without a last roll yields null instead of a partial message.
            if (!_game.IsLocalGame() && _game.LastRoll == null) // Game isn't showing enough data to make a proper message, so dont do it
            {
                return null;
            }

            string lastTurnPlayerName = (_game.CurrentPlayerId == _game.DevicePlayer.UserId)
                ? _game.OpponentPlayer.DisplayName
                : _game.DevicePlayer.DisplayName;
            string lastTurnPlayed = _game.IsLocalGame()
                ? _game.LastMove
                : LocalizationManager.GetString("LastRollString", "~, ~", "String to show for last roll")
                                    .LeanFormat(_game.LastRoll.Points, ((RollCategory) _game.LastRoll.CategoryOrdinal).GetLocalizedName());
            return string.Format(LocalizationManager.GetString("LastTurnPlayedText", "{0} played {1}", "Shown on the gameboard banner to display the last player's move"), lastTurnPlayerName, lastTurnPlayed);
            
        }
    }

    /// <summary>
    /// Same rules as LastTurnPlayed, but the score part comes from the opponent's last roll instead
    /// of the game's.
    /// </summary>
    public virtual string LastOpponentTurnPlayed
    {
        get
        {
            if (_game == null)
            {
                return null;
            }

            if (string.IsNullOrEmpty(_game.LastMove))
            {
                return _game.Status == TorneVik.Common.GameStatus.StatusWaitingForOpponent
                        ? LocalizationManager.GetString("FindingOpponent", "Currently finding you an opponent", "Detail text in game cells in the main menu")
                        : LocalizationManager.GetString("NoTurns", "No turns have been made", "Detail text in game cells in the main menu, shown in place of the opponent's last move");
            }

            if (_game.Status == TorneVik.Common.GameStatus.Resigned)
            {
                string currentPlayerName = (_game.CurrentPlayerId == _game.DevicePlayer.UserId)
                    ? _game.OpponentPlayer.DisplayName
                    : _game.DevicePlayer.DisplayName;
                return string.Format(LocalizationManager.GetString("PlayerResigned", "{0} resigned!", "Shown on the gameboard banner to display if one of the players resigned"), currentPlayerName);
            }

            if (!_game.IsLocalGame() && _game.OpponentPlayer.LastRoll == null)
            {
                return null;
            }

            string lastTurnPlayerName = (_game.CurrentPlayerId == _game.DevicePlayer.UserId)
                ? _game.OpponentPlayer.DisplayName
                : _game.DevicePlayer.DisplayName;
            string lastTurnPlayed = _game.IsLocalGame()
                ? _game.LastMove
                : LocalizationManager.GetString("LastRollString", "~, ~", "String to show for last roll")
                                    .LeanFormat(_game.OpponentPlayer.LastRoll.Points, ((RollCategory) _game.OpponentPlayer.LastRoll.CategoryOrdinal).GetLocalizedName());
            return string.Format(LocalizationManager.GetString("LastTurnPlayedText", "{0} played {1}", "Shown on the gameboard banner to display the last player's move"), lastTurnPlayerName, lastTurnPlayed);
        }
    }

    /// <summary>
    /// Gets the upper scoring total for the player.
    /// </summary>
    /// <value>
    /// The upper scoring total for the player.
    /// </value>
    public virtual int PlayerUpperSubtotal
    {
        get { return (_game != null && _game.DevicePlayer.State != null) ? _game.DevicePlayer.State.GetUpperScoreForBonus() : 0; }
    }

    public virtual int PlayerUpperBonus
    {
        // Same threshold as the opponent's: an upper subtotal above 62 earns 35.
        get { return (_game != null && _game.DevicePlayer.State != null && _game.DevicePlayer.State.GetUpperScoreForBonus() > 62) ? 35 : 0; }
    }

    public float UpperBonusProgress
    {
        // Progress toward 63, clamped to 0..1; a subtotal of 42 gives about 0.67.
        get { return _game == null || _game.DevicePlayer.State == null ? 0f : Mathf.Clamp(((float) _game.DevicePlayer.State.GetUpperScoreForBonus() / 63.0f), 0f, 1f); }
    }

    public float OpponentUpperBonusProgress { get { return (_game == null || _game.OpponentPlayer.State == null) ? 0 : Mathf.Clamp(((float)_game.OpponentPlayer.State.GetUpperScoreForBonus() / 63.0f), 0, 1); } }

    public string UpperBonusProgressText
    {
        get
        {
            // Returns null once the bonus is earned; before that, a subtotal of 42 gives "42/63".
            if (_game == null || _game.DevicePlayer.State == null || PlayerUpperBonus > 0)
            {
                return null;
            }
            return string.Format("{0:n0}/{1:n0}", _game.DevicePlayer.State.GetUpperScoreForBonus(), 63);
        }
    }

    public bool HasEarnedUpperBonus { get { return PlayerUpperBonus > 0; } }
    public bool HasOpponentEarnedUpperBonus { get { return OpponentUpperBonus > 0; } }

    /// <summary>
    /// Gets the upper scoring total plus any bonuses for the player.
    /// </summary>
    /// <value>
    /// The upper scoring total plus any bonuses for the player.
    /// </value>
    public virtual int PlayerUpperTotal
    {
        get { return (_game != null && _game.DevicePlayer.State != null) ? _game.DevicePlayer.State.GetUpperScore() + PlayerUpperBonus : 0; }
    }

    /// <summary>
    /// Gets the lower scoring total for the player.
    /// </summary>
    /// <value>
    /// The lower scoring total for the player.
    /// </value>
    public virtual int PlayerLowerTotal
    {
        get { return (_game != null && _game.DevicePlayer.State != null) ? _game.DevicePlayer.State.GetLowerScore() : 0; }
    }

    public virtual string TripleReplayCost
    {
        get
        {
            var builder = new System.Text.StringBuilder();
            // Local games and games without a do-over status get an empty string, so the button
            // label is blank.
            if(_game != null && !_game.IsLocalGame() && _game.DevicePlayer.DoOverStatus != null)
            {
                string costText = HasFreeTripleReplay ? LocalizationManager.GetString("FreeCaps", "FREE", "Shown as the cost on a button when the cost is free should be capitalized") : _game.DevicePlayer.DoOverStatus.Cost.ToString() + CommodityStringHelper.GetSprite(_game.DevicePlayer.DoOverStatus.CostCommodityKey);

                builder.Append(LocalizationManager.GetString("TripleReplay", "Triple Replay", "Triple Replay Button Text"))
                .Append(" : ")
                .Append(costText);
            }
            return builder.ToString();
        }
    }

    public string BonusRollCost
    {
        get
        {
            var builder = new System.Text.StringBuilder();
            if (_game != null)
            {
                // Game bonus rolls make the roll free; otherwise the label shows a cost of one
                // bonus-roll sprite.
                string costText = _game.DevicePlayer.GameBonusRollCount > 0 ? LocalizationManager.GetString("FreeCaps", "FREE", "Shown as the cost on a button when the cost is free should be capitalized") : "1<sprite name=\"BonusRolls\">";

                builder.Append(LocalizationManager.GetString("BonusRoll", null, null))
                    .Append(" : ")
                    .Append(costText);
            }
            return builder.ToString();
        }
    }

    public virtual bool HasFreeTripleReplay
    {
        // Free when the cost is zero, a global free do-over exists or free do-overs are available;
        // never for local games.
        get { return _game != null && !_game.IsLocalGame() && _game.DevicePlayer.DoOverStatus != null && (_game.DevicePlayer.DoOverStatus.Cost == 0 || _game.DevicePlayer.DoOverStatus.HasGlobalFreeDoOver || _game.DevicePlayer.DoOverStatus.FreeNumberAvailable > 0); }
    }

    public virtual string TripleReplayRollsRemaining
    {
        get
        {
            var str = string.Empty;
            var inventoryService = CommonServiceFactory.GetService<InventoryService>();
            
            // Shows the inventory quantity of the do-over cost commodity; empty for local games or
            // while inventory is not loaded.
            if (_game != null && !_game.IsLocalGame() && _game.DevicePlayer.DoOverStatus != null && !string.IsNullOrEmpty(_game.DevicePlayer.DoOverStatus.CostCommodityKey) && inventoryService.Inventory != null)
            {
                var tripleReplayRollsRemainingText = LocalizationManager.GetString("YouHave", "You have: ", "Shown as the message on the Triple Replay button showing how many bonus rolls are left.");

                tripleReplayRollsRemainingText += inventoryService.Inventory.GetQuantity(_game.DevicePlayer.DoOverStatus.CostCommodityKey) 
                    + CommodityStringHelper.GetSprite(_game.DevicePlayer.DoOverStatus.CostCommodityKey);
                
                str = tripleReplayRollsRemainingText;
            }
            return str;
        }
    }

    /// <summary>
    /// Without inventory, sequence -1, 0 and 1 show 3, 2 and 1, and any later sequence shows "0".
    /// After the third roll, game bonus rolls show FREE, inventory bonus rolls show the inventory
    /// count, and otherwise "0" is shown.
    /// </summary>
    public virtual string RollsRemaining
    {
        get
        {
            string rollsRemainingString = null;
            if (_game == null)
            {
                return rollsRemainingString;
            }

            var inventoryService = CommonServiceFactory.GetService<InventoryService>();
            if (inventoryService.Inventory == null)
            {
                rollsRemainingString = _currentRollSequenceNumber > 1 ? "0" : (2 - _currentRollSequenceNumber).ToString();
            }
            else
            {
                int bonusRollCount;
                if (_game.DevicePlayer.GameBonusRollCount > 0)
                {
                    rollsRemainingString = _currentRollSequenceNumber > 1 ? LocalizationManager.GetString("FreeCaps", "FREE", "Shown as the cost on a button when the cost is free should be capitalized") : string.Format("{0:D}", 2 - _currentRollSequenceNumber);
                }
                else
                {
                    if (inventoryService.Inventory.GetQuantity("BonusRoll") >= 1)
                    {
                        bonusRollCount = _currentRollSequenceNumber > 1
                            ? inventoryService.Inventory.GetQuantity("BonusRoll")
                            : 2 - _currentRollSequenceNumber;
                        rollsRemainingString = string.Format("{0:D}", bonusRollCount);
                    }
                    else
                    {
                        rollsRemainingString = _currentRollSequenceNumber > 1 ? "0" : (2 - _currentRollSequenceNumber).ToString();
                    }
                }
            }
            return rollsRemainingString;
        }
    }

    public virtual bool ShowPlayButton
    {
        get
        {
            if (_game == null)
            {
                return false;
            }

            bool submitTurnButtonTripleReplay = _game.DevicePlayer.DoOverStatus != null && IsTripleReplayTurn && _game.DevicePlayer.DoOverStatus.NumberAvailable > 0;
            // The play button shows for sequence 0 to 2, or at the triple replay point when a
            // do-over is available.
            return (_currentRollSequenceNumber >= 0 && _currentRollSequenceNumber <= 2) || submitTurnButtonTripleReplay;
        }
    }

    public virtual bool UsedBonusRoll
    {
        get { return _usedTurnBonus; }
    }

    /// <summary>
    /// Gets whether or not the player has any bonus rolls this game.
    /// </summary>
    /// <value>
    /// <c>true</c> if the player has bonus rolls this game; otherwise, <c>false</c>
    /// </value>
    public virtual bool HaveBonusRolls
    {
        // Game-granted bonus rolls take precedence; inventory bonus rolls count only for a
        // logged-in user with loaded inventory.
        get
        {
            if (_game != null && _game.DevicePlayer.GameBonusRollCount > 0)
            {
                return true;
            }
            InventoryService inventoryService = CommonServiceFactory.GetService<InventoryService>();
            if (inventoryService.Inventory != null && Singleton<UserService>.Instance.IsLoggedIn)
            {
                return inventoryService.Inventory.GetQuantity("BonusRoll") > 0;
            }
            return false;
        }
    }

    public bool XpFlyingShow
    {
        get
        {
            return _xpFlyingShow;
        }
        set
        {
            _xpFlyingShow = value;
            RaisePropertyChanged("XpFlyingShow", XpFlyingShow);
        }
    }

    #endregion

    /// <summary>
    /// String states written to RollState and passed to the roll/play animation view model.
    /// SubheaderState compares against four of them.
    /// </summary>
    private class RollStateType
    {
        public const string RollFull = "RollFull";
        public const string RollPlay = "RollPlay";
        public const string BonusRoll = "BonusRoll";
        public const string TripleReplay = "TripleReplay";
        public const string BuyPlay = "BuyPlay";
        public const string BuyWatch = "BuyWatch";
        public const string PlayFull = "PlayFull";
    }

    public enum SubheaderStateType
    {
        Default,
        BonusRollInventory,
        OpponentTurn
    }

    public virtual void BuyMoreRolls()
    {
        var storefrontView = CommonServiceFactory.GetService<Views>().StorefrontView;
        if (storefrontView != null)
        {
            storefrontView.Show("Gameboard");
        }
    }

    public virtual void WatchVideo()
    {
        AdsManager adsManager = CommonServiceFactory.GetService<AdsManager>();
        // All properties are refreshed when the ad closes, whether or not it gave a reward.
        adsManager.ShowIncentivizedAd(IncentivizedVideoContext.BonusRoll, delegate(bool rewarded)
        {
            RaiseAllPropertiesChanged();
        });
    }

    public bool HasScored
    {
        get
        {
            return _scoreType.HasValue;
        }
    }

    /// <summary>
    /// Handles the triple replay response. On error it shows the insufficient-inventory view when
    /// the cost cannot be paid and otherwise a generic alert. On success it drops cached rolls
    /// under both ids and rebuilds Game from the response, which resets turn state.
    /// </summary>
    public virtual void OnSuccessfulTripleReplay(GameGetResponse gameResponse, Error error)
    {
        _isUsingTripleReplay = false;
        if (error != null)
        {
            int quantity = CommonServiceFactory.GetService<InventoryService>().Inventory.GetQuantity(_game.DevicePlayer.DoOverStatus.CostCommodityKey);
            if (!HasFreeTripleReplay && quantity < _game.DevicePlayer.DoOverStatus.Cost)
            {
                InsufficientInventoryViewModel.Show(_game.DevicePlayer.DoOverStatus.Cost - quantity, _game.DevicePlayer.DoOverStatus.CostCommodityKey, LocalizationManager.GetString("InsufficientTripleReplayCommodity", "use a Triple Replay!", "Shown as the action text when the user doesn't have enough inventory to use a Triple Replay"), "BonusRollStore");
            }
            else
            {
                AlertEvent evt = new AlertEvent
                {
                    Title = string.Empty,
                    Message = LocalizationManager.GetString("TripleReplayFailed", "Using Triple Replay failed. Please try again.", "This message is called when a user tries to use the Triple Replay feature but something goes wrong on the server call.")
                };
                DomainEvents.Raise(evt);
            }
        }
        else
        {
            _gamesManager.RemoveCachedGameRolls(gameResponse.Game.GameId);
            _gamesManager.RemoveCachedGameRolls(_game.GameId);
            Game = new Game(gameResponse);
            ClearAllScores();
            CloseAllTooltips();
            CloseOptions();
            RefreshAllProperties();
            RaisePropertyChanged();
        }
    }

    protected virtual void RaiseBonusRollUsedEvent(bool isFree)
    {
        // The event reports whether the roll was free and the tournament kind, read from the
        // current game.
        var evt = new BonusRollUsedEvent
        {
            WasFree = isFree,
            IsTournament = !string.IsNullOrEmpty(_game.TournamentId),
            IsPremiumTournament = _game.TournamentType == TournamentType.Premium
        };
        DomainEvents.Raise(evt);
    }

    public virtual void Roll()
    {
        RollLogic();
    }

    /// <summary>
    /// Runs one roll: it validates, takes the bonus roll when needed, advances the sequence, reads
    /// the new faces, records them in the game state, handles five of a kind, then notifies
    /// children and caches a snapshot.
    /// </summary>
    public void RollLogic(bool isTutorial = false)
    {
        if (_waitingForPlayerRollAnim)
        {
            return;
        }

        // Rolling with every die held would change nothing, so an alert is shown instead.
        if (_heldCountedDice[0] && _heldCountedDice[1] && _heldCountedDice[2] && _heldCountedDice[3] && _heldCountedDice[4])
        {
            AlertEvent evt = new AlertEvent
            {
                Title = string.Empty,
                Message = LocalizationManager.GetString("TurnWithAllHeld", "You cannot roll with all dice selected!", "This message is called when a user tries roll when they have all 5 dice held")
            };
            DomainEvents.Raise(evt);
            return;
        }

        //Check to see whether the user is not unlocking held dice contextual prompt for NUX+3 dialog.
        int countHeldDices = 0;
        for (int i = 0; i < _heldDice.Length; i++)
        {
            if (_heldDice[i] != 0)
            {
                countHeldDices++;
            }
        }

        // After the first roll, a NUX prompt about held dice may handle the tap instead of the
        // roll.
        if(_currentRollSequenceNumber >= 0 && NewUserExperienceManager.HandleHoldDiceContextualPrompt(countHeldDices)) 
        {
            return;
        }

        // The roll button is locked for _dieRollAnimationDuration. If the object is inactive, the
        // coroutine cannot run, so the lock is released at once.
        _showPlayerDice = true;
        RaisePropertyChanged("DevicePlayerHasRolled", DevicePlayerHasRolled);
        _waitingForPlayerRollAnim = true;
        RaisePropertyChanged("CanRoll", CanRoll);
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(WaitForPlayerRollAnim());
        }
        else
        {
            _waitingForPlayerRollAnim = false;
            RaisePropertyChanged("CanRoll", CanRoll);
        }

        // Past the fourth roll nothing more happens, though the animation lock above has already
        // been set.
        if (_currentRollSequenceNumber > 2) // used bonus roll shouldn't make it this far but just in case
        {
            return;
        }

        _scoreType = null;
        RaisePropertyChanged("HasScored", HasScored);

        _hasYahtzeeBonus = false;

        // A roll after the third needs a bonus roll: game-granted rolls are used first, then one
        // from inventory is spent locally. With neither, the method returns before advancing the
        // sequence. With no inventory loaded, the bonus is marked used without spending.
        if (_currentRollSequenceNumber > 1) // second roll
        {
            InventoryService inventoryService = CommonServiceFactory.GetService<InventoryService>();
            if (inventoryService.Inventory != null)
            {
                if (_game.DevicePlayer.GameBonusRollCount > 0) // Exhibition bonus rolls
                {
                    _usedBonusRoll = true;
                    RaiseBonusRollUsedEvent(true);
                }
                else if (inventoryService.Inventory.GetQuantity("BonusRoll") > 0) // we have bonus rolls in inventory
                {
                    _usedBonusRoll = true;
                    CommonServiceFactory.GetService<InventoryService>().AdjustInventoryLocally("BonusRoll", -1); // spend a bonus roll
                    RaiseBonusRollUsedEvent(false);
                }
                else
                {
                    return;
                }
            }
            else
            {
                _usedBonusRoll = true;
            }
        }

        _currentRollSequenceNumber++;
        if (_currentRollSequenceNumber > 2) // third roll
        {
            _usedTurnBonus = true;

            // For non-local, non-tutorial games, the back button is disabled while the bonus-roll
            // NUX runs and restored in its callback.
            if (!isTutorial && !_game.IsLocalGame())
            {
                DomainEvents.UnregisterDomainEventHandler(_backButtonHandler);
                NewUserExperienceManager.StartPostBonusRollNUX(delegate
                {
                    DomainEvents.RegisterDomainEventHandler(_backButtonHandler);
                });
            }
        }
        else if (_currentRollSequenceNumber == 2) // bonus roll
        {
            _isBonusRoll = true;

            if (!isTutorial && !_game.IsLocalGame())
            {
                DomainEvents.UnregisterDomainEventHandler(_backButtonHandler);
                NewUserExperienceManager.StartBonusRollNUX(delegate
                {
                    DomainEvents.RegisterDomainEventHandler(_backButtonHandler);
                });
            }
        }

        // update number of dice used
        for (int i = 0; i < _heldDice.Length; i++)
        {
            // From the second roll on, each free die consumes one more face. Added to the holds
            // counted in HoldDie, this moves _numDieUsed to the next unread face.
            if (_currentRollSequenceNumber > 0 && _heldDice[i] == 0)
            {
                _numDieUsed++;
            }
        }

        //create the state object for this turn
        ClientGameState state = _game.DevicePlayer.State;
        if (state == null)
        {
            state = new ClientGameState();
            _game.DevicePlayer.State = state;
            state.GameBoard = new[] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
            state.CurrentTurn = new int[NumDice];
            state.RollDice = new[] { true, true, true, true, true };
            state.Rolls = new List<List<Roll>>();
        }
        if (state.GameBoard == null)
        {
            state.GameBoard = new[] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
        }
        if (state.CurrentTurn == null)
        {
            state.CurrentTurn = new int[NumDice];
        }
        if (state.RollDice == null)
        {
            state.RollDice = new[] { true, true, true, true, true };
        }
        //if it's the first roll, clear the roll list
        if (state.Rolls == null || _currentRollSequenceNumber == 0)
        {
            state.Rolls = new List<List<Roll>>();
        }

        //generate roll
        if (_currentRollSequenceNumber == -1) // initial roll
        {
            for (int i = 0; i < NumDice; i++)
            {
                _currentValues[i] = 0;
            }
        }
        else
        {
            int usedDice = 0;
            for (int i = 0; i < NumDice; i++)
            {
                if (_heldDice[i] == 0)
                {
                    // Free dice take consecutive faces from _numDieUsed onward. Example:
                    // _numDieUsed 8 with two free dice reads RolledDice[8] and RolledDice[9],
                    // while held dice keep their held value.
                    _currentValues[i] = _game.DevicePlayer.RolledDice[_numDieUsed + usedDice];
                    usedDice++;
                }
                else
                {
                    _currentValues[i] = _heldDice[i];
                }
            }
        }

        //fill the state object
        for (int i = 0; i < _currentValues.Length; i++)
        {
            state.CurrentTurn[i] = _currentValues[i];
        }
        // Every die in the new roll starts as kept. In the previous roll, each rolled die whose
        // current held value differs is then marked not kept.
        List<Roll> currentRoll = new List<Roll>(NumDice);
        for (int i = 0; i < NumDice; i++)
        {
           currentRoll.Add(new Roll { Die = _currentValues[i], Kept = true });
        }
        state.Rolls.Add(currentRoll);
        if (state.Rolls.Count > 1) // check if player changed their holding mind
        {
            List<Roll> rollList = state.Rolls[state.Rolls.Count - 2];
            int index = 0;
            foreach (Roll roll in rollList)
            {
                if (roll.Die > 0)
                {
                    if (_heldDice[index] != roll.Die)
                    {
                        roll.Kept = false;
                    }
                    index++;
                }
            }
        }

        state.Move = state.Move + 1;

        // The history is copied into jagged arrays on DevicePlayer.Rolls, then only the cells are
        // refreshed.
        Roll[][] rollsArray = new Roll[state.Rolls.Count][];
        for (int i = 0; i < rollsArray.Length; i++)
        {
            rollsArray[i] = state.Rolls[i].ToArray();
        }
        _game.DevicePlayer.Rolls = rollsArray;
        RefreshGameBoard(true);

        //check if we rolled 5 of a kind
        if (_currentValues[0] > 0
            && _currentValues[0] == _currentValues[1]
            && _currentValues[1] == _currentValues[2]
            && _currentValues[2] == _currentValues[3]
            && _currentValues[3] == _currentValues[4]
            && _game.DevicePlayer.State.GameBoard[(int) TorneVik.Dice.Common.RollCategory.FiveOfAKind] != 0)
        {
            HoldDie(0, true);
            HoldDie(1, true);
            HoldDie(2, true);
            HoldDie(3, true);
            HoldDie(4, true);
            _heldCountedDice = new bool[] { true, true, true, true, true };
            if (!IsFirstFiveOfKind)
            {
                _hasYahtzeeBonus = true;
            }
            DomainEvents.Raise(new FiveOfAKindEvent { IsFirstFiveOfAKind = IsFirstFiveOfKind });
        }

        UpdateRollPlayAnimationState();
        RaisePropertyChanged();
        // Children get the live arrays and animate this roll; the cache then receives copies.
        DomainEvents.Raise(new PlayerRollsSkipAnimEvent { SkipRollAnimation = false, HeldDice = _heldDice });

        RaiseMessageToChildViewModels("PlayerRolled", new PlayerRolledEvent
        {
            IsDevicePlayer = true,
            Game = _game,
            DieSkin = _dieSkin,
            Rolls = _currentValues,
            SkipAnimation = false
        });

        RaiseTrigger("DevicePlayerRolled");

        int[] heldDiceClone = new int[_heldDice.Length];
        _heldDice.CopyTo(heldDiceClone, 0);
        int[] currentValuesClone = new int[_currentValues.Length];
        _currentValues.CopyTo(currentValuesClone, 0);
        bool[] currentHeldCountedDiceClone = new bool[_heldCountedDice.Length];
        _heldCountedDice.CopyTo(currentHeldCountedDiceClone, 0);

        GameRollData gameRoll = new GameRollData(_universalGameID, _currentRollSequenceNumber, _usedBonusRoll, _game.DevicePlayer, heldDiceClone, currentValuesClone, currentHeldCountedDiceClone, _numDieUsed);
        _gamesManager.UpdateCachedGameRolls(gameRoll);
    }

    /// <summary>
    /// Disabling stops running coroutines, so the animation locks are cleared here to keep rolling
    /// possible on return.
    /// </summary>
    protected virtual void OnDisable()
    {
        _waitingForOpponentRollAnim = false;
        if (_waitingForPlayerRollAnim)
        {
            _waitingForPlayerRollAnim = false;
            RaisePropertyChanged("CanRoll", CanRoll);
            _waitingToShowInterstitial = false;
        }
    }

    protected IEnumerator WaitForPlayerRollAnim()
    {
        yield return new WaitForSeconds(_dieRollAnimationDuration);
        _waitingForPlayerRollAnim = false;
        RaisePropertyChanged("CanRoll", CanRoll);
    }

    /// <summary>
    /// Restores the cached turn. A null entry only marks the cache as loaded. An entry for another
    /// game id leaves state unchanged, but the current dice are still re-checked and sent to
    /// children without animation.
    /// </summary>
    public void LoadGameRollData(GameRollData gameRollData)
    {
        if (gameRollData == null)
        {
            _loadedCachedRolls = true;
            RaisePropertyChanged("CanRoll", CanRoll);
            return;
        }

        if (gameRollData.gameId == _universalGameID)
        {
            _currentRollSequenceNumber = gameRollData.currentRollSequence;
            _usedBonusRoll = gameRollData.didUseBonusRoll;
            // server doesn't save whether we used a turn bonus if we don't keep dice
            if (_usedBonusRoll)
            {
                // Using a bonus roll also marks the turn bonus as used, which UsedBonusRoll
                // reports.
                _usedTurnBonus = true;
            }
            if (_currentRollSequenceNumber > 1)
            {
                _isBonusRoll = true;
            }

            // Copies into the existing arrays, so references already handed out in earlier events
            // still see the restored values.
            gameRollData.currentValues.CopyTo(_currentValues, 0);
            gameRollData.heldDice.CopyTo(_heldDice, 0);
            gameRollData.heldCountedDice.CopyTo(_heldCountedDice, 0);
            _numDieUsed = gameRollData.numDieUsed;
            RaiseHeldDiceChanged();

            if (gameRollData.player != null)
            {
                _game.DevicePlayer.Rolls = gameRollData.player.Rolls;
                _game.DevicePlayer.State = gameRollData.player.State;
            }
        }

        //check if we rolled 5 of a kind
        if (_currentValues[0] > 0
            && _currentValues[0] == _currentValues[1]
            && _currentValues[1] == _currentValues[2]
            && _currentValues[2] == _currentValues[3]
            && _currentValues[3] == _currentValues[4]
            && !IsFirstFiveOfKind
            && _game.DevicePlayer.State.GameBoard[(int) TorneVik.Dice.Common.RollCategory.FiveOfAKind] != 0)
        {
            _hasYahtzeeBonus = true;
        }
        UpdateRollPlayAnimationState();
        RaisePropertyChanged();
        DomainEvents.Raise(new PlayerRollsSkipAnimEvent { SkipRollAnimation = true, HeldDice = _heldDice });
        RaiseMessageToChildViewModels("PlayerRolled", new PlayerRolledEvent
        {
            IsDevicePlayer = true,
            Game = _game,
            DieSkin = _dieSkin,
            Rolls = _currentValues,
            SkipAnimation = true
        });
        // Set only after the dice are sent; RollOpponentDiceDefferred waits on this flag before
        // its own player-dice replay.
        _loadedCachedRolls = true;
    }

    protected IEnumerator UpdateRollPlayAnimationStateDeferred(float delay, bool useTransitions = true)
    {
        yield return new WaitForSeconds(delay);
        UpdateRollPlayAnimationState(useTransitions);
    }

    public string RollState
    {
        get { return _rollState; }
        set
        {
            _rollState = value;
            RaisePropertyChanged("RollState", value);
        }
    }

    /// <summary>
    /// Keeps the bound RollState and the animation view model in the same state.
    /// </summary>
    private void SetRollState(string state, bool useTransitions)
    {
        RollState = state;
        if (_rollPlayAnimationVM != null)
        {
            _rollPlayAnimationVM.SetState(state, useTransitions);
        }
    }

    /// <summary>
    /// Chooses the roll/play state from the sequence. At 3 it picks TripleReplay if offered, not
    /// local and not used, else PlayFull. At 2 it picks PlayFull when the bonus was used or the
    /// game is local, then the buy or watch options, free triple replay or BonusRoll. At 0 or 1 it
    /// picks RollPlay, and below 0 RollFull.
    /// </summary>
    protected virtual void UpdateRollPlayAnimationState(bool useTransitions = true)
    {
        if (_currentRollSequenceNumber == 3)
        {
            if (ShowTripleReplayButton && !_game.IsLocalGame() && !UsedTripleReplay)
            {
                SetRollState(RollStateType.TripleReplay, useTransitions);
            }
            else
            {
                SetRollState(RollStateType.PlayFull, useTransitions);
            }
        }
        else if (_currentRollSequenceNumber == 2)
        {
            if (_usedBonusRoll || _game.IsLocalGame())
            {
                SetRollState(RollStateType.PlayFull, useTransitions);
            }
            else if (ShowNoRollsButtons)
            {
                if (OfferBuyBonusRolls && IsIncentivizedVideoAvailable)
                {
                    SetRollState(RollStateType.BuyWatch, useTransitions);
                }
                else if (OfferBuyBonusRolls)
                {
                    SetRollState(RollStateType.BuyPlay, useTransitions);
                }
                else
                {
                    SetRollState(RollStateType.PlayFull, useTransitions);
                }
            }
            else if (!HaveBonusRolls && HasFreeTripleReplay)
            {
                SetRollState(RollStateType.TripleReplay, useTransitions);
            }
            else
            {
                SetRollState(RollStateType.BonusRoll, useTransitions);
            }
        }
        else if (_currentRollSequenceNumber >= 0)
        {
                SetRollState(RollStateType.RollPlay, useTransitions);
        }
        else if (_currentRollSequenceNumber < 0)
        {
            SetRollState(RollStateType.RollFull, useTransitions);
        }
    }

    protected virtual IEnumerator LoadPlayerProfilePicture(PlayerDto player, Action<Sprite> handler)
    {
        // Without a medium picture URL the handler is never called, so the default picture set by
        // the caller stays.
        if (player != null && !string.IsNullOrEmpty(player.PictureUrlMedium))
        {
            yield return StartCoroutine(CommonServiceFactory.GetService<TextureManager>().GetSprite(player.PictureUrlMedium, true, delegate(Sprite sprite) { handler(sprite); }));
        }
    }

    /// <summary>
    /// Rebinds every cell to the current game; the full variant also recomputes the roll state and
    /// raises all board properties.
    /// </summary>
    protected virtual void RefreshAllProperties(bool cellsOnly = false)
    {
        if (!cellsOnly)
        {
            UpdateRollPlayAnimationState();
            RaisePropertyChanged();
        }

        for (int i = 0; i < Cells.Length; i++)
        {
            Cells[i].Game = _game;
            Cells[i].RefreshAllProperties();
        }
    }

    public virtual void ClearAllScores()
    {
        for (int i = 0; i < Cells.Length; i++)
        {
            Cells[i].Game = _game;
            Cells[i].ClearScore();
        }
    }

    public virtual void ClearAllOppScores()
    {
        for(int i = 0; i < Cells.Length; i++)
        {
            Cells[i].ClearOppScore();
        }
    }

    /// <summary>
    /// Records the chosen category and returns its score with the bonus. Example: five 4s in
    /// FourOfAKind while _hasYahtzeeBonus is set give 20 + 50 = 70.
    /// </summary>
    public virtual int PlayDice(RollCategory category)
    {
        _scoreType = category;
        RaisePropertyChanged("HasScored", HasScored);
        RaisePropertyChanged("CanSubmit", CanSubmit);
        int yahtzeeBonus = _hasYahtzeeBonus ? 50 : 0;
        _score = _categoryJudges[category]() + yahtzeeBonus;
        return _score;
    }

    /// <summary>
    /// Sums only the dice that show the number. Example: [3,3,5,3,1] for 3 gives 9.
    /// </summary>
    protected virtual int ScoreTop(int number)
    {
        int sum = 0;
        foreach (int value in _currentValues)
        {
            if (value == number)
            {
                sum += value;
            }
        }
        _scoreType = (RollCategory) (number - 1);
        _score = sum;
        return sum;
    }

    /// <summary>
    /// Sorting puts three equal dice in one of three consecutive windows; on a match every die
    /// counts. Example: [2,5,5,1,5] sorts to [1,2,5,5,5] and scores 18. Four or five of a kind also
    /// match.
    /// </summary>
    protected virtual int ScoreThreeOfAKind()
    {
        int sum = 0;
        int[] sortedValues = { _currentValues[0], _currentValues[1], _currentValues[2], _currentValues[3], _currentValues[4] };
        int totalScore = sortedValues[0] + sortedValues[1] + sortedValues[2] + sortedValues[3] + sortedValues[4];
        Array.Sort(sortedValues);

        if (sortedValues[0] == sortedValues[1] && sortedValues[1] == sortedValues[2])
        {
            sum = totalScore;
        }
        else if (sortedValues[1] == sortedValues[2] && sortedValues[2] == sortedValues[3])
        {
            sum = totalScore;
        }
        else if (sortedValues[2] == sortedValues[3] && sortedValues[3] == sortedValues[4])
        {
            sum = totalScore;
        }
        
        _scoreType = RollCategory.ThreeOfAKind;
        _score = sum;
        return sum;
    }

    protected virtual int ScoreFourOfAKind()
    {
        int sum = 0;
        int[] sortedValues = { _currentValues[0], _currentValues[1], _currentValues[2], _currentValues[3], _currentValues[4] };
        int totalScore = sortedValues[0] + sortedValues[1] + sortedValues[2] + sortedValues[3] + sortedValues[4];
        Array.Sort(sortedValues);

        // Four equal dice after sorting fill either the first or the last four places. Example:
        // [6,6,2,6,6] scores 26.
        if (sortedValues[0] == sortedValues[1] && sortedValues[1] == sortedValues[2] && sortedValues[2] == sortedValues[3])
        {
            sum = totalScore;
        }
        else if (sortedValues[1] == sortedValues[2] && sortedValues[2] == sortedValues[3] && sortedValues[3] == sortedValues[4])
        {
            sum = totalScore;
        }
        _scoreType = RollCategory.FourOfAKind;
        _score = sum;
        return sum;
    }

    protected virtual int ScoreFiveOfAKind()
    {
        int sum = 0;
        // Unrolled dice are all 0 and would look equal, so a first face of 0 scores nothing.
        if (_currentValues[0] == 0) // prevent gamebreak
        {
            return sum;
        }

        if (_currentValues[0] == _currentValues[1] && _currentValues[1] == _currentValues[2] && _currentValues[2] == _currentValues[3] && _currentValues[3] == _currentValues[4])
        {
            sum = 50;
        }
        _scoreType = RollCategory.FiveOfAKind;
        _score = sum;
        return sum;
    }

    protected virtual int ScoreFullHouse()
    {
        int sum = 0;
        int[] sortedValues = { _currentValues[0], _currentValues[1], _currentValues[2], _currentValues[3], _currentValues[4] };
        Array.Sort(sortedValues);

        // Accepts a pair below a triple or a triple below a pair. The last comparison rejects five
        // equal dice, so [4,4,4,4,4] scores 0 and [2,2,5,5,5] scores 25.
        if (sortedValues[0] == sortedValues[1] && sortedValues[2] == sortedValues[3] && sortedValues[3] == sortedValues[4] && sortedValues[0] != sortedValues[3])
        {
            sum = 25;
        }
        else if (sortedValues[0] == sortedValues[1] && sortedValues[1] == sortedValues[2] && sortedValues[3] == sortedValues[4] && sortedValues[0] != sortedValues[3])
        {
            sum = 25;
        }
        _scoreType = RollCategory.FullHouse;
        _score = sum;
        return sum;
    }

    protected virtual int ScoreSmallStraight()
    {
        int sum = 0;
        int[] sortedValues = { _currentValues[0], _currentValues[1], _currentValues[2], _currentValues[3], _currentValues[4] };
        Array.Sort(sortedValues);

        //remove duplicates
        for (int i = 0; i < 4; i++)
        {
            int removedValue = 0;
            if (sortedValues[i] == sortedValues[i + 1])
            {
                removedValue = sortedValues[i];
                for (int j = i; j < 4; j++)
                {
                    sortedValues[j] = sortedValues[j + 1];
                }
                sortedValues[4] = removedValue;
            }
        }

        if (sortedValues[0] + 1 == sortedValues[1] && sortedValues[1] + 1 == sortedValues[2] && sortedValues[2] + 1 == sortedValues[3])
        {
            sum = 30;
        }
        else if (sortedValues[1] + 1 == sortedValues[2] && sortedValues[2] + 1 == sortedValues[3] && sortedValues[3] + 1 == sortedValues[4])
        {
            sum = 30;
        }
        _scoreType = RollCategory.SmallStraight;
        _score = sum;
        return sum;
    }

    protected virtual int ScoreLargeStraight()
    {
        int sum = 0;
        int[] sortedValues = { _currentValues[0], _currentValues[1], _currentValues[2], _currentValues[3], _currentValues[4] };
        Array.Sort(sortedValues);

        // All five sorted dice must step by one. Example: [5,2,4,1,3] sorts to 1..5 and scores 40.
        if (sortedValues[0] + 1 == sortedValues[1] && sortedValues[1] + 1 == sortedValues[2] && sortedValues[2] + 1 == sortedValues[3] && sortedValues[3] + 1 == sortedValues[4])
        {
            sum = 40;
        }
        _scoreType = RollCategory.LargeStraight;
        _score = sum;
        return sum;
    }

    protected virtual int ScoreChance()
    {
        int sum = 0;
        foreach (int value in _currentValues)
        {
            sum += value;
        }
        _scoreType = RollCategory.Chance;
        _score = sum;
        return sum;
    }

    #region Incentivized Video Stuff
    public bool IsIncentivizedVideoAvailable
    {
        get 
        {
            // A video is offered only after the third roll, before the bonus roll is used, and
            // when the ad service has one ready.
            return IsBonusRoll
                && _currentRollSequenceNumber < 3
                && CommonServiceFactory.GetService<AdsManager>().IsIncentivizedAdAvailable(IncentivizedVideoContext.BonusRoll);
        }
    }

    public virtual string WatchVideoLabel
    {
        get
        {
            AdsManager adsManager = CommonServiceFactory.GetService<AdsManager>();
            if (adsManager.IsIncentivizedAdAvailable(IncentivizedVideoContext.BonusRoll))
            {
                return string.Format(LocalizationManager.GetString("WatchInventivizedForRoll", "Watch Video\nFor {0:n0} Free {1}", "The watch video button label on the gameboard"), 1, CommodityStringHelper.GetSprite("BonusRoll"));
            }
            else
            {
                return LocalizationManager.GetString("NoInventivizedVideosAvailable", "No videos available right now", "Shown when no incentivized ads are ready to be shown");
            }
        }
    }
    #endregion

    public bool DoesGameBoardDisplayDoubleColumns
    {
        // Large screens, tournaments and fast play use the two-column board, which
        // SetGameBoardFontSizeState maps to the small font.
        get { return CommonServiceFactory.GetService<ScreenManager>().IsLargeScreen || (_game != null && (_game.IsTournament || _game.IsFastPlay)); }
    }

    public string GameBoardFontSizeState
    {
        get { return DoesGameBoardDisplayDoubleColumns ? "Small" : "Medium"; }
    }

    public virtual void SubmitTurn()
    {
        // The category is checked before ScoreTurn, so the effects start only for a turn that had
        // a category.
        bool hasScore = _scoreType.HasValue;
        ScoreTurn();
        if (hasScore)
        {
            StartCoroutine(PostSubmitTurnEffects());
        }
    }

    public bool HandleUseAllRollsContextualPrompt()
    {
        return NewUserExperienceManager.HandleUseAllRollsContextualPrompt(_currentRollSequenceNumber);
    }

    [CommandHandler(Name = "earnupperbonus", Description = "Immediately trigger the upper bonus earned effects")]
    public void EarnUpperBonus()
    {
        RaiseTrigger("UpperBonusEarned");
    }

    public virtual void ScoreTurn()
    {
        // Upper categories are the ordinals 0 to 5. The judge is rerun to get the real score, and
        // _score is restored afterwards. Example: a subtotal of 55 plus 12 gives 67, above 62, so
        // the bonus effect fires unless the bonus was already held.
        if (_scoreType.HasValue && (int) _scoreType.Value <= 5)
        {
            // temporarily swap in the true value of the score since choosing what you want 
            // to score happens before you retrieve the real value
            int temp = _score;
            int realScore = _categoryJudges[_scoreType.Value]();
            _score = temp;

            // if the score we are about to add will earn earn us an upper bonus
            if (!_hadUpperBonusBeforeTurn && realScore + _game.DevicePlayer.State.GetUpperScoreForBonus() > 62)
            {
                RaiseTrigger("UpperBonusEarned");
            }
        }

        IsSubmittingTurn = true;

        // prevent submits without scoring, but let them submit no-scores at the end of the game
        if (_scoreType == null)
        {
            AlertEvent e = new AlertEvent
            {
                Title = string.Empty,
                Message = LocalizationManager.GetString("TurnWithNoScore", "Tap on a score combination on the scoreboard before playing your dice", "This message is called when a user tries to submit their turn without playing any die.")
            };
            DomainEvents.Raise(e);
            IsSubmittingTurn = false;
            return;
        }

        IsWaitingToShowEoto = true;

        // The cached rolls for this game are dropped, since the turn is being submitted.
        _gamesManager.RemoveCachedGameRolls(_universalGameID);

        // Only the first cell with a pending score is used; for non-local games its score, plus 50
        // with the bonus, is kept for the played turn event.
        foreach (GameBoardCellViewModel cell in _cells)
        {
            if (cell.HasPendingScore)
            {
                if (!_game.IsLocalGame())
                {
                    _pendingScore = cell.DevicePlayerScore;
                    _scoredCell = cell;
                    if (cell.HasYahtzeeBonus)
                    {
                        _pendingScore += 50;
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// Runs after ScoreTurn. For the first pending cell it scrolls the board and plays the submit
    /// animation. With the lucky dice buff active, PvP boards play the XP animation before the
    /// submit effect, and other boards play both at the same time.
    /// </summary>
    public virtual IEnumerator PostSubmitTurnEffects(bool isTutorial = false)
    {
        yield return new WaitUntil(() => IsSubmittingTurn);
        foreach (GameBoardCellViewModel cell in _cells)
        {
            if (cell.HasPendingScore)
            {

                if (!IsTournament && IsScrollable)
                {
                    cell.BeginScrollTo(0.1f);
                }

                if (gameObject.activeInHierarchy)
                {
                    if (isTutorial)
                    {
                        RaiseTrigger("DevicePlayerSubmittedTurn", cell.ScoreTargetTransform);
                    }
                    else
                    {
                        
                        bool isPvp = typeof(PVPGameBoardViewModel).IsAssignableFrom(GetType());
                        if (isPvp && IsLuckyDiceBuffActive)
                        {
                            StartCoroutine(
                                DelayForLuckyDiceAnimation(cell, true));
                        }
                        else if (IsLuckyDiceBuffActive)
                        {
                            StartCoroutine(
                                DelayForSubmitTurnEffect(DelayForSubmitTurnEffectInSeconds, cell));
                            StartCoroutine(DelayForLuckyDiceAnimation(cell));
                        }
                        else
                        {
                            StartCoroutine(
                                DelayForSubmitTurnEffect(DelayForSubmitTurnEffectInSeconds, cell));
                        }
                    }
                }
                break;
            }
        }
    }

    public string BonusRollInventory
    {
        get
        {
            InventoryService inventoryService = CommonServiceFactory.GetService<InventoryService>();
            int quantity = inventoryService.Inventory == null ? 0 : inventoryService.Inventory.GetQuantity("BonusRoll");
            // The "~~" template puts the count directly before the bonus-roll sprite, with zero
            // while inventory is unloaded.
            return "~~".LeanFormat(quantity, CommodityStringHelper.GetSprite("BonusRoll"));
        }
    }

    public bool IsLuckyDiceBuffActive
    {
        // Checks that the service exists before fetching it, so boards without the lucky dice
        // challenge report false.
        get { return CommonServiceFactory.ServiceExists<LuckyDiceChallengeManager>() && CommonServiceFactory.GetService<LuckyDiceChallengeManager>().IsLuckyDiceBuffActive; }
    }

    /// <summary>
    /// Shows the flying XP effect toward the cell and waits for its full duration; with the flag
    /// set, the submit effect starts only after that wait.
    /// </summary>
    protected IEnumerator DelayForLuckyDiceAnimation( GameBoardCellViewModel cell, bool runSubmitTurnEffectAfterLuckyDiceAnimation = false )
    {
        XpFlyingShow = IsLuckyDiceBuffActive;

        RaiseTrigger("XpFlyingAnimation", cell.gameObject);

        yield return new WaitForSeconds(xpAnimationDuration);


        if(runSubmitTurnEffectAfterLuckyDiceAnimation)
        StartCoroutine(DelayForSubmitTurnEffect(DelayForSubmitTurnEffectInSeconds, cell));


    }

    /// <summary>
    /// After the delay, hides the dice and plays the submit animation. It then works out how long
    /// the effects last: the whirlpool duration or a score sound's clip, whichever is longer, plus
    /// the XP animation time when the buff is active. Example: 1.0 and 1.5 seconds give 1.5, and
    /// adding 2.2 gives 3.7.
    /// </summary>
    protected IEnumerator DelayForSubmitTurnEffect(float delay, GameBoardCellViewModel cell)
    {
        yield return new WaitForSeconds(delay);

        _showPlayerDice = false;
        RaisePropertyChanged("DevicePlayerHasRolled", DevicePlayerHasRolled);

        RaiseTrigger("DevicePlayerSubmittedTurn", cell.ScoreTargetTransform);

        var castSpell = gameObject.GetComponentInChildren<WhirlpoolToTarget>(true);
        float duration = 0;
        if (castSpell != null)
        {
            duration = castSpell.Duration;
        }

        if (_score > 0)
        {
            // Only small straights, full houses and one-point scores have their own sound and
            // trigger.
            string scoreSoundTrigger = string.Empty;
            if (_scoreType == RollCategory.SmallStraight)
            {
                scoreSoundTrigger = "score-small-straight";
                RaiseTrigger("ScoreSmallStraight");
            }
            else if (_scoreType == RollCategory.FullHouse)
            {
                scoreSoundTrigger = "score-full-house";
                RaiseTrigger("ScoreFullHouse");
            }
            else if (_score == 1)
            {
                scoreSoundTrigger = "score-one-point";
                RaiseTrigger("ScoreOnePoint");
            }
            if(!scoreSoundTrigger.NullSafeEmpty())
            {
                AudioManager audioManager = CommonServiceFactory.GetService<AudioManager>();
                float scoreSoundDuration = audioManager.GetClipDuration(scoreSoundTrigger);
                duration = scoreSoundDuration > duration ? scoreSoundDuration : duration;
            }
        }

        if (IsLuckyDiceBuffActive )
        {
            duration += xpAnimationDuration;
        }

        // In the tutorial or without state, the end-of-turn wait is released at once.
        if (NewUserExperienceManager.IsTutorial || _game.DevicePlayer == null || _game.DevicePlayer.State == null)
        {
            IsWaitingToShowEoto = false;
            yield break;
        }

        // During onboarding the wait is released only when its overlay should show. Afterwards, an
        // interstitial, when due for this turn count, is shown after the effects finish, with next
        // games visible meanwhile; otherwise the wait is released.
        if (!_onboardingManager.IsComplete)
        {
            if (_onboardingManager.ShouldShowEotoOverlay)
            {
                IsWaitingToShowEoto = false;
            }
        }
        else
        {
            var context = _adsManager.GetInterstitialAdContextFromGame(_game);
            if (_adsManager.ShouldShowInterstitialAd(context, _game.DevicePlayer.State.TurnCount))
            {
                _waitingToShowInterstitial = true;
                RaisePropertyChanged("ShowNextGames", ShowNextGames);
                yield return new WaitForSeconds(duration);
                _waitingToShowInterstitial = false;
                RaisePropertyChanged("ShowNextGames", ShowNextGames);
                _adsManager.ShowInterstitial();
            }
            else
            {
                IsWaitingToShowEoto = false;
            }
        }
    }

    /// <summary>
    /// The category ordinal is used as the cell index, so this assumes cells are ordered by
    /// category; an out-of-range index does nothing.
    /// </summary>
    public virtual void ScrollToScore(RollCategory scoreCategory)
    {
        if (IsScrollable)
        {
            int scoreIndex = (int) scoreCategory;
            if (scoreIndex < Cells.Length && Cells[scoreIndex] != null)
            {
                Cells[scoreIndex].BeginScrollTo(1f);
            }
        }
    }

    public void CloseAllTooltips()
    {
        for (int i = 0; i < Cells.Length; i++)
        {
            Cells[i].CloseTooltip();
        }
    }

    #region Cheats

    /// <summary>
    /// Set the current values for all die to 4s (4 for insanity).
    /// </summary>
    [CommandHandler(Name = "yahtzee", Description = "Make the next roll be 5 of a kind")]
    public void MakeNextRollYahtzee()
    {
        MakeNextRollYahtzee(4);
    }

    /// <summary>
    /// Set the current values for all die.
    /// </summary>
    /// <param name="value">The value for each die.</param>
    [CommandHandler(Name = "custom_yahtzee", Description = "Make the next roll be 5 of a kind for whatever value you want")]
    public void MakeNextRollYahtzee(int value)
    {
        // Overwrites every remaining face the player will draw, so the next roll comes up all the
        // same value.
        for (int i = 0; i < _game.DevicePlayer.RolledDice.Length; i++)
        {
            _game.DevicePlayer.RolledDice[i] = value;
        }
        _disableRollValidation = true;
        Debug.LogFormat("Yahtzee of {0}s locked & loaded", value);
    }

    /// <summary>
    /// Set the current values for all die to an end user defined state.
    /// </summary>
    /// <param name="diceForNextTurn">A string of five integer numbers representing the value of each die.</param>
    [CommandHandler(Name = "custom_roll", Description = "Customize the next roll to have any combination of dice you want")]
    public void CustomizeNextRoll(string diceForNextTurn)
    {
        // The flag valid is set when the input fails: wrong length, a non-digit, or a digit
        // outside 1 to 6. Only when it stays false is the pattern repeated over every face:
        // "12345" fills RolledDice with 1,2,3,4,5,1,2,...
        int[] userDefinedDie = new int[5];
        bool valid = false;
        if (diceForNextTurn.Length == 5)
        {
            try
            {
                for (int i = 0; i < diceForNextTurn.Length; i++)
                {
                    userDefinedDie[i] = int.Parse(diceForNextTurn[i].ToString());
                    if (userDefinedDie[i] < 1 || userDefinedDie[i] > 6)
                    {
                        valid = true;
                        break;
                    }
                }
            }
            catch
            {
                valid = true;
            }
        }
        else
        {
            valid = true;
        }
        if (!valid)
        {
            for (int i = 0; i < _game.DevicePlayer.RolledDice.Length; i++)
            {
                _game.DevicePlayer.RolledDice[i] = userDefinedDie[i % NumDice];
            }
            _disableRollValidation = true;
            Debug.LogFormat("Custom roll of {0} locked & loaded", diceForNextTurn);
        }
        else
        {
            Debug.LogWarning("Please provide 5 numbers ranging from 1 to 6 (no spaces)");
        }
    }

    /// <summary>
    /// Log the game information including the gameId, player1Id, player1Name, player2Id and player2Name.
    /// </summary>
    [CommandHandler(Name = "loggameinfo", Description = "logs game Id, player IDs, and player Names to the console")]
    public void LogGameInfo()
    {
        // Writes the game id and both players' ids and names to the log on separate lines.
        string output = string.Empty;
        output += "GameId:" + _universalGameID + "\n";
        output += "Player1Id:" + _game.Player1.UserId + "\n";
        output += "Player1Name:" + _game.Player1.Name + "\n";
        output += "Player2Id:" + _game.Player2.UserId + "\n";
        output += "Player2Name:" + _game.Player2.Name + "\n";
        Debug.Log(output);
    }

    /// <summary>
    /// Force a fresh download of the current game as if a push turn update had been received.
    /// </summary>
    [CommandHandler(Name = "downloadgame", Description = "Force a fresh download of the current game as if a push turn update had been received")]
    public void ForceDownloadGame()
    {
        CommonServiceFactory.GetService<GamesManager>().DownloadGame(_game.GameId, delegate(Error err, Game newGame)
        {
        });
    }

    #endregion
}
