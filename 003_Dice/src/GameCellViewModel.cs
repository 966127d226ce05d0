/*
 * Drives one game cell in a lobby list, built from a GameInfoDto passed to SetData. SetData resets
 * the opponent picture and vanity frame when needed, starts a one-second clock coroutine for timed
 * games, and raises change notifications for a fixed list of bound properties. Those properties
 * are computed on each read from _gameInfo and from the ranked-play, tournament and fast-play
 * managers that OnEnable fetches; property-change events from those managers, and domain events
 * for this game, raise the list again. Taps go through OpenGame, Rematch, Forfeit and NudgeUser,
 * which set IsLoading, raise analytics and finish in asynchronous callbacks that open a board,
 * standings or an alert. Many getters read _gameInfo without a null check, so SetData must run
 * before they are read.
 */
using System;
using System.Collections;
using Dice.Client;
using UnityEngine;
using RentaFen;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.UI;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;
using Dice.Client.Analytics;

public class GameCellViewModel : ViewModel
{
    /// <summary>
    /// One event object is reused for every analytics raise from this cell. CardType, CardPosition
    /// and ActionButton are overwritten before each raise, and any field not overwritten keeps the
    /// value from the previous raise.
    /// </summary>
    private UXV5AnalyticsEvent _analyticsEvent = new UXV5AnalyticsEvent()
    {
        ScreenType = "main_lobby",
        ModuleName = "play_turns",
        ActionType = "click"
    };

    [SerializeField]
    private bool _isFinishedGame;

    /// <summary>
    /// The game this cell shows. Only SetData assigns it, and many getters dereference it directly,
    /// so they need SetData to have run first.
    /// </summary>
    private GameInfoDto _gameInfo;

    private Sprite _opponentPicture;
    private Sprite _opponentVanityFrame;

    /// <summary>
    /// Assigned only on the first SetData, using that game's opponent id, and then reused for every
    /// later game set on this cell. GetOpponentPicture compares against it so that it never
    /// releases this shared sprite's texture.
    /// </summary>
    private Sprite defaultProfilePicture;

    private bool _isLoading;

    /// <summary>
    /// Kept so that OnDestroy can unregister the exact handler that Start registered.
    /// </summary>
    private IDomainEventHandler<DomainEntityReceivedEvent<GameInfoDto>> _entityChangeHandler;

    private int _opponentLevel = 0;

    /// <summary>
    /// Records the opponent whose picture has finished downloading; -1 means none has. It is
    /// written only in the download callback, so a game with no picture URL leaves it unchanged,
    /// and the default picture is reapplied on each SetData for that game.
    /// </summary>
    private int _loadedOpponentPictureUserId = -1;
    /// <summary>
    /// Commodity key of the frame sprite currently held. It stays null until the first frame load
    /// completes, so the first LoadOpponent always requests a frame.
    /// </summary>
    private string _loadedOpponentVanityFrameCommodityKey = null;

    private TournamentManager _tournamentManager;
    private FastPlayManager _fastPlayManager;
    private RankedPlayManager _rankedPlayManager;
    /// <summary>
    /// Filled in OpenGame just before entering fast-play standings. It is null if the room has no
    /// model.
    /// </summary>
    private SitAndGoPlayerModel _fastPlayDto;

    /// <summary>
    /// Set to true as soon as a nudge is sent and reset only if the request fails. While it is
    /// true, ShowNudge is false and PvpActionText reads "Nudged".
    /// </summary>
    private bool _hasNudged = false;

    /// <summary>
    /// Handle to the running clock coroutine. It is passed by ref so that StartOrRestartCoroutine
    /// can replace the handle instead of starting a second clock.
    /// </summary>
    private Coroutine _updateTurnClockCoroutine = null;

    /// <summary>
    /// Exists only while IsLoading is true; see the IsLoading setter.
    /// </summary>
    private IndeterminateOperationPopup _popup;
    
    protected override void Start()
    {
        base.Start();
        // Ignores updates for other games: a refresh happens only when the received entity equals
        // the cell's current _gameInfo.
        _entityChangeHandler = DomainEvents.RegisterDomainEventHandler<DomainEntityReceivedEvent<GameInfoDto>>((evt) =>
        {
            if (evt.Entity == _gameInfo)
            {
                RaiseAllPropertiesChanged();
            }
        });
        // On a version change, only the opponent name is raised again. The other properties wait
        // for their own triggers.
        RegisterVersionChangeHandler((evt) =>
        {
            RaisePropertyChanged("OpponentName", OpponentName);
        });
    }

    /// <summary>
    /// Precondition: data must be a non-null GameInfoDto, because the cast below and the reads of
    /// _gameInfo that follow would throw otherwise. Setup order is picture, then opponent level and
    /// frame, then clock and avatar, then one full refresh, so that refresh sees every field
    /// already updated.
    /// </summary>
    [SupportedDataTypes(typeof(GameInfoDto))]
    public override void SetData(System.Object data)
    {
        base.SetData(data);
        _gameInfo = (GameInfoDto)data;
        if (defaultProfilePicture == null)
        {
            defaultProfilePicture = TorneVik.Common.CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(_gameInfo.OpponentUserId);
        }
        // Reloads only when the opponent changes. For example, if opponent 42's picture has
        // already loaded and a new game against 42 is set, the sprite is kept. For any other id
        // the default is shown at once, and a download starts only if a medium picture URL exists.
        if (_loadedOpponentPictureUserId != _gameInfo.OpponentUserId)
        {
            _opponentPicture = defaultProfilePicture;
            if (!string.IsNullOrEmpty(_gameInfo.OpponentPictureUrlMedium))
            {
                GetOpponentPicture();
            }
        }
        // Finds the opponent by matching OpponentUserId against Player1 first, then Player2. If
        // neither matches, the level and frame from the previous game stay in place.
        if (_gameInfo.Player1 != null && _gameInfo.Player1.UserId == _gameInfo.OpponentUserId)
        {
            LoadOpponent(_gameInfo.Player1);
        }
        else if (_gameInfo.Player2 != null && _gameInfo.Player2.UserId == _gameInfo.OpponentUserId)
        {
            LoadOpponent(_gameInfo.Player2);
        }

        //Update timeLimit until no more time left or game is over for rank game or
        if (_gameInfo.TimeLimitLastTurnDate.HasValue || _gameInfo.Expiration.HasValue)
        {
            // The clock starts if the game has a turn-limit date or an expiration. The predicate
            // passed here is the same one UpdateTurnClock passes when it schedules itself again.
            this.StartOrRestartCoroutine(ref _updateTurnClockCoroutine, UpdateTurnClock(), () => (IsRanked && !IsGameOver) || IsTournament);
        }

        //load the character piece
        AvatarViewModel avatarPieceVM = GetComponentInChildren<AvatarViewModel>();
        // Local games skip the avatar piece. Online games convert the opponent fields of the game
        // info into a player DTO for the avatar.
        if (avatarPieceVM != null && !_gameInfo.IsLocalGame())
        {
            var playerDtoForLevelCheck = DataTransferObjectShims.GameInfoOpponentToPlayerDto(_gameInfo);
            avatarPieceVM.SetPlayer(playerDtoForLevelCheck);
        }
        RaiseAllPropertiesChanged();
    }

    /// <summary>
    /// Each listed getter runs once per call. The getters only read state, so the order of names
    /// does not change any value. HasOpponent, ShowForfeitButton and several other public
    /// properties are not in this list and are not refreshed by it.
    /// </summary>
    private void RaiseAllPropertiesChanged()
    {
        RaisePropertyChanged("FastPlayImage", FastPlayImage);
        RaisePropertyChanged("FastPlayName", FastPlayName);
        RaisePropertyChanged("GameOverSummary", GameOverSummary);
        RaisePropertyChanged("IsGameOver", IsGameOver);
        RaisePropertyChanged("IsFastPlay", IsFastPlay);
        RaisePropertyChanged("IsLoading", IsLoading);
        RaisePropertyChanged("IsPvP", IsPvP);
        RaisePropertyChanged("IsRanked", IsRanked);
        RaisePropertyChanged("ShowLevel", ShowLevel);
        RaisePropertyChanged("IsTournament", IsTournament);
        RaisePropertyChanged("IsTournamentOrFastPlay", IsTournamentOrFastPlay);
        RaisePropertyChanged("IsYourTurn", IsYourTurn);
        RaisePropertyChanged("IsGiftGame", IsGiftGame);
        RaisePropertyChanged("IsGiftGameNormalCell", IsGiftGameNormalCell);
        RaisePropertyChanged("GameCellBackgroundImage", GameCellBackgroundImage);
        RaisePropertyChanged("IsRecipientGiftGameNotStarted", IsRecipientGiftGameNotStarted);
        RaisePropertyChanged("LocalizedTurnString", LocalizedTurnString);
        RaisePropertyChanged("LevelImage", LevelImage);
        RaisePropertyChanged("Level", Level);
        RaisePropertyChanged("BadgeTitleColor", BadgeTitleColor);
        RaisePropertyChanged("NewChatMessage", NewChatMessage);
        RaisePropertyChanged("OpponentName", OpponentName);
        RaisePropertyChanged("OpponentPicture", OpponentPicture);
        RaisePropertyChanged("OpponentVanityFrame", OpponentVanityFrame);
        RaisePropertyChanged("Rank", Rank);
        RaisePropertyChanged("RankedPrizeText", RankedPrizeText);
        RaisePropertyChanged("Score", Score);
        RaisePropertyChanged("ShowNudge", ShowNudge);
        RaisePropertyChanged("TierName", TierName);
        RaisePropertyChanged("TimeRemaining", TimeRemaining);
        RaisePropertyChanged("ShortTimeRemaining", ShortTimeRemaining);
        RaisePropertyChanged("TournamentImage", TournamentImage);
        RaisePropertyChanged("TournamentName", TournamentName);
        RaisePropertyChanged("TurnClock", TurnClock);
        RaisePropertyChanged("TurnsRemaining", TurnsRemaining);
        RaisePropertyChanged("RankedPlayRankBadge", RankedPlayRankBadge);
        RaisePropertyChanged("FinalScore", FinalScore);
        RaisePropertyChanged("GiftingGameRecipientSubtitle", GiftingGameRecipientSubtitle);
        RaisePropertyChanged("PvpActionText", PvpActionText);
        RaisePropertyChanged("BackdropColor", BackdropColor);
        RaisePropertyChanged("ActionButtonAlpha", ActionButtonAlpha);
        RaisePropertyChanged("ShowActionButton", ShowActionButton);
        RaisePropertyChanged("IsYourTurnOrLocal", IsYourTurnOrLocal);
        RaisePropertyChanged("IsYourTurnOrLocalOrGameOver", IsYourTurnOrLocalOrGameOver);
        RaisePropertyChanged("IsChallengedGame", IsChallengedGame);
    }

    /// <summary>
    /// A null player changes nothing. The level is stored at once and feeds LevelImage, Level and
    /// BadgeTitleColor.
    /// </summary>
    private void LoadOpponent(PlayerInfoDto player)
    {
        if (player != null)
        {
            _opponentLevel = player.Level;
            string equippedFrame = player.EquippedVanityItems.GetCommodityKeyForVanityFrame();
            // Requests a frame only when the equipped key differs from the key already loaded. The
            // key is recorded inside the callback, so two calls made before the first load
            // finishes both send a request.
            if (_loadedOpponentVanityFrameCommodityKey != equippedFrame)
            {
                CommonServiceFactory.GetService<VanityItemManager>()
                    .LoadVanityFrameSprite(player.EquippedVanityItems, delegate(Sprite texture)
                    {
                        _opponentVanityFrame = texture;
                        _loadedOpponentVanityFrameCommodityKey = equippedFrame;
                        RaisePropertyChanged("OpponentVanityFrame", OpponentVanityFrame);
                    });
            }
        }
    }

    /// <summary>
    /// Managers are fetched and subscribed here, not in Start, and the getters that use them treat
    /// a null manager as "no data".
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        _rankedPlayManager = CommonServiceFactory.GetService<RankedPlayManager>();
        _rankedPlayManager.OnPropertyChanged += HandleRankedPlayManagerPropertyChange;
        _tournamentManager = CommonServiceFactory.GetService<TournamentManager>();
        _tournamentManager.OnPropertyChanged += HandleTournamentManagerPropertyChange;
        _fastPlayManager = CommonServiceFactory.GetService<FastPlayManager>();
        _fastPlayManager.OnPropertyChanged += HandleFastPlayManagerPropertyChange;
        if (_gameInfo != null)
        {
            // Unity stops a GameObject's coroutines when it is deactivated, so the clock is
            // restarted here. The predicate here covers only ranked games that are not over, and
            // only when a turn-limit date exists.
            if (_gameInfo.TimeLimitLastTurnDate.HasValue)
            {
                this.StartOrRestartCoroutine(ref _updateTurnClockCoroutine, UpdateTurnClock(), () => IsRanked && !IsGameOver);
            }
        }
        // Onboarding state can change while the cell is hidden, so the disabled look is refreshed
        // on each enable.
        RaiseForDisabledState();
    }

    private void HandleFastPlayManagerPropertyChange(string propertyName)
    {
        // Only these two property names cause a refresh. Other fast-play changes are ignored.
        if (propertyName == "FastPlayTiers" || propertyName == "RecentEntries")
        {
            RaiseAllPropertiesChanged();
        }
    }

    private void HandleRankedPlayManagerPropertyChange(string propertyName)
    {
        if (propertyName == "SeasonsUpdated")
        {
            RaiseAllPropertiesChanged();
        }
    }

    private void HandleTournamentManagerPropertyChange(string propertyName)
    {
        // Acts only for games tied to a tournament. The refresh waits until GetDto answers, and
        // the returned dto itself is not used.
        if (propertyName == "Tournaments" && _gameInfo != null && _gameInfo.TournamentId != null)
        {
            _tournamentManager.GetDto(_gameInfo.TournamentId, (dto) =>
            {
                RaiseAllPropertiesChanged();
            });
        }
    }

    /// <summary>
    /// True when Player2 exists and either has a real id or the game is local. For example, an
    /// online game whose Player2.UserId is -1 has no opponent yet.
    /// </summary>
    public bool HasOpponent
    {
        get { return _gameInfo.Player2 != null ? (_gameInfo.Player2.UserId != -1 || _gameInfo.IsLocalGame()) : false; }
    }

    /// <summary>
    /// Forfeit is offered only for unranked games that have an opponent and are neither tournament
    /// nor fast play.
    /// </summary>
    public bool ShowForfeitButton
    {
        get { return _gameInfo.IsRanked == false && HasOpponent && !IsTournamentOrFastPlay; }
    }

    public void Forfeit()
    {
        // Passes this cell so that the callback can clear IsLoading. This method does not set
        // IsLoading itself.
        DownloadAndForfeitGame(_gameInfo, this);
    }

    /// <summary>
    /// Each reference is null-checked because Start or OnEnable may not have run before the object
    /// is destroyed.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (_entityChangeHandler != null)
        {
            DomainEvents.UnregisterDomainEventHandler(_entityChangeHandler);
        }
        if (_tournamentManager != null)
        {
            _tournamentManager.OnPropertyChanged -= HandleTournamentManagerPropertyChange;
        }
        if (_fastPlayManager != null)
        {
            _fastPlayManager.OnPropertyChanged -= HandleFastPlayManagerPropertyChange;
        }
        if (_rankedPlayManager != null)
        {
            _rankedPlayManager.OnPropertyChanged -= HandleRankedPlayManagerPropertyChange;
        }
    }

    public void OpenGame()
    {
        // The IsLoading check makes a second tap ignored while a download or transition is under
        // way. DisableCell blocks taps while onboarding disables the cell.
        if (!IsLoading && !DisableCell)
        {
            IsLoading = true;

            SetupAnalyticsCardTypeAndPosition();
            _analyticsEvent.ActionButton = "View";

            RaiseTrigger("GameCellClickSFX", null);
            if (!IsRecipientGiftGameNotStarted)
            {
                // Gift recipients get the challenge request view instead, so the fullscreen
                // transition is not started for them.
                DomainEvents.Raise<FullscreenTransitionEvent>(new FullscreenTransitionEvent(FullscreenTransitionState.In));
            }

            if (IsFastPlay && IsGameOver)
            {
                // Finished fast-play games open standings, which need the room's model. Without it
                // the transition is closed and the tap ends with no screen change.
                _fastPlayDto = _fastPlayManager.GetModelForRoomId(_gameInfo.SitAndGoRoomId);

                if (_fastPlayDto == null)
                {
                    DomainEvents.Raise<FullscreenTransitionEvent>(new FullscreenTransitionEvent(FullscreenTransitionState.Out));
                    IsLoading = false;
                    return;
                }
                
                // The analytics event is raised only once a standings model exists, so a tap that
                // ends with no screen change is not logged.
                DomainEvents.Raise(_analyticsEvent);
                _fastPlayManager.EnterFastPlayStandings(_fastPlayDto);
                IsLoading = false;
            }
            else
            {
                // Held as a delegate so that the challenge request view can call it later with the
                // game id once the recipient accepts.
                Action<string> downloadAndTransitionToGame = DownloadAndTransitionToGame;
                if (IsRecipientGiftGameNotStarted)
                {
                    // Loading is cleared before the hand-off because nothing is downloaded here.
                    // If the view is missing, the tap ends without any visible change.
                    IsLoading = false;
                    var challengeRequestViewModel = CommonServiceFactory.GetService<Views>().RecurringChallengeGiftingGameChallengeRequestViewModel;
                    if (challengeRequestViewModel != null)
                    {
                        challengeRequestViewModel.SetDataVM(_gameInfo, downloadAndTransitionToGame);
                        challengeRequestViewModel.Transition();
                    }
                    return;
                }

                // Skips the view event only for a PvP game in Challenged status in which the
                // current user is Player2. Every other game logs "View" before the download.
                if ((IsPvP && (_gameInfo.Status == GameStatus.Challenged && _gameInfo.Player2.UserId == CommonServiceFactory.GetService<UserService>().User.Id)) == false)
                {
                    _analyticsEvent.ActionButton = "View";
                    DomainEvents.Raise(_analyticsEvent);    
                }
                
                downloadAndTransitionToGame(_gameInfo.GameId);
            }
        }
    }

    public bool IsChallengedGame
    {
        get { return IsPvP && IsYourTurn && _gameInfo.Status == GameStatus.Challenged; }
    }

    /// <summary>
    /// Game over takes precedence over game type, so a finished tournament is logged as "gameover".
    /// CardPosition is the cell's zero-based index among its siblings under the parent transform.
    /// </summary>
    private void SetupAnalyticsCardTypeAndPosition()
    {
        if (IsGameOver)
        {
            _analyticsEvent.CardType = "gameover";
        }
        else if (IsFastPlay)
        {
            _analyticsEvent.CardType = "fastplay";
        }
        else if(IsTournament)
        {
            _analyticsEvent.CardType = "tournament";
        }
        else if (IsDms)
        {
            _analyticsEvent.CardType = "dms";
        }
        else if (IsRanked)
        {
            _analyticsEvent.CardType = "wager";
        }
        else
        {
            _analyticsEvent.CardType = "pvp";
        }
        
        _analyticsEvent.CardPosition = transform.GetSiblingIndex();
    }

    public void Rematch()
    {
        // Local rematches open a fresh local board at once and skip the loading guard.
        if (_gameInfo.IsLocalGame())
        {
            CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel((PVPGameBoardViewModel gameboardView) =>
            {
                gameboardView.PrepareLocalGame(false);
                gameboardView.Show(false);
            });
        }
        else
        {
            // Online rematches require a finished, non-tournament, non-fast-play game and no load
            // already in progress.
            if (!IsLoading && !IsTournament && !IsFastPlay && IsGameOver)
            {
                IsLoading = true;
                CommonServiceFactory.GetService<GamesManager>().CreateGame(_gameInfo.OpponentUserId, StartContext.Rematch, (Error error, Game game) =>
                {
                    // On failure only the loading state is cleared and no alert is shown. On
                    // success, DownloadAndTransitionToGame clears it.
                    if (error != null || game == null)
                    {
                        IsLoading = false;
                        if (game == null)
                        {
                            Debug.LogWarning("Null received for CreateGame even though there was no error reported");
                        }

                    }
                    else
                    {
                        DownloadAndTransitionToGame(game.GameId);
                    }
                }, _gameInfo.OpponentName);
            }
        }
    }

    /// <summary>
    /// Static so that it can run without a cell. When a cell is given, its IsLoading is cleared
    /// when the download or local lookup answers, before the forfeit is sent.
    /// </summary>
    public static void DownloadAndForfeitGame(GameInfoDto gameinfo, GameCellViewModel cell = null, bool isGiftRecipientPlayer1stForfeitDialog = false)
    {
        if (gameinfo.IsLocalGame())
        {
            CommonServiceFactory.GetService<GamesManager>().GetLocalGame(gameinfo.GameId, (Game game) =>
            {
                if (cell != null)
                {
                    cell.IsLoading = false;
                }
                CommonServiceFactory.GetService<GamesManager>().ForfeitGame(game);
            });
        }
        else
        {
            CommonServiceFactory.GetService<GamesManager>().DownloadGame(gameinfo.GameId, (Error error, Game game) =>
            {
                if (cell != null)
                {
                    cell.IsLoading = false;
                }
                if (error != null || game == null)
                {
                    if (game == null)
                    {
                        Debug.LogWarning("Null received for GetGame even though there was no error reported");
                    }
                    // A failed download shows the open-game error strings, and no forfeit is sent.
                    DomainEvents.Raise(new AlertEvent
                    {
                        Title = LocalizationManager.GetString("OpenGameErrorTitle"),
                        Message = LocalizationManager.GetString("OpenGameErrorMessage")
                    });
                }
                else
                {
                    CommonServiceFactory.GetService<GamesManager>().ForfeitGame(game);
                }
            });
        }
    }

    /// <summary>
    /// Local games come from GamesManager's local store. Online games are downloaded and then
    /// routed in this order: error alert, standings for a finished tournament, tournament board for
    /// a tournament or fast-play game, otherwise the PvP board.
    /// </summary>
    private void DownloadAndTransitionToGame(string gameId)
    {
        if (_gameInfo.IsLocalGame())
        {
            CommonServiceFactory.GetService<GamesManager>().GetLocalGame(gameId, (Game game) =>
            {
                IsLoading = false;
                CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel((PVPGameBoardViewModel gameboardView) =>
                {
                    gameboardView.PrepareLocalGame(game);
                    gameboardView.Show(false);
                });

                // The transition closes right after the board is requested, without waiting for
                // the board callback.
                DomainEvents.Raise<FullscreenTransitionEvent>(new FullscreenTransitionEvent(FullscreenTransitionState.Out));
            });
        }
        else
        {
            CommonServiceFactory.GetService<GamesManager>().DownloadGame(gameId, (Error error, Game game) =>
            {
                IsLoading = false;
                // The transition is closed before the result is checked, so it ends on both
                // success and failure.
                DomainEvents.Raise<FullscreenTransitionEvent>(new FullscreenTransitionEvent(FullscreenTransitionState.Out));
                if (error != null || game == null)
                {
                    if (game == null)
                    {
                        Debug.LogWarning("Null received for GetGame even though there was no error reported");
                    }
                    DomainEvents.Raise(new AlertEvent
                    {
                        Title = LocalizationManager.GetString("OpenGameErrorTitle"),
                        Message = LocalizationManager.GetString("OpenGameErrorMessage")
                    });
                }
                else if (IsTournament && IsGameOver)
                {
                    _tournamentManager.GetDto(_gameInfo.TournamentId, delegate(ClientTournamentDto dto)
                    {
                        IsLoading = false;
                        if (dto != null)
                        {
                            _tournamentManager.EnterTournamentStandings(dto, game);
                        }
                    });
                }
                else if (IsTournament || IsFastPlay)
                {
                    CommonServiceFactory.GetService<GameboardsLoader>().GetTournamentGameboardViewModel((TournamentGameBoardViewModel gameboardView) =>
                    {
                        gameboardView.Game = game;
                        gameboardView.Show(false);
                    });
                }
                else
                {
                    // The name from the downloaded game replaces the cached one, and the cell
                    // raises it again before the board opens.
                    _gameInfo.OpponentName = game.OpponentPlayer.Name;
                    RaisePropertyChanged("OpponentName", OpponentName);
                    CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel((PVPGameBoardViewModel gameboardView) =>
                    {
                        gameboardView.Game = game;
                        gameboardView.Show(false);
                    });
                }
            });
        }
    }

    /// <summary>
    /// Every check must pass for the nudge button to show. The conditions are joined with
    /// &amp;&amp;, so HasNudgeTimeElapsed is called only after the cheaper checks succeed.
    /// </summary>
    public bool ShowNudge
    {
        get { return !IsTournament && !IsFastPlay && !IsRanked && !_hasNudged && !_gameInfo.IsGameOver && !_gameInfo.IsYourTurn && _gameInfo.LastMoveDate.HasValue && CommonServiceFactory.GetService<GamesManager>().HasNudgeTimeElapsed(_gameInfo); }
    }

    /// <summary>
    /// The deadline is the last turn date plus the turn limit in minutes. For example, last turn at
    /// 10:00 with a 60-minute limit and server time 10:45 leaves 15 minutes, so this returns true;
    /// at 11:00 the remaining time is 0 and it returns false.
    /// </summary>
    public bool IsRankedTimerCountdown
    {
        get
        {
            if (!IsRanked || _gameInfo.Status == GameStatus.FindingOpponent || (!_gameInfo.TimeLimitLastTurnDate.HasValue || !_gameInfo.TurnTimeLimitMinutes.HasValue))
            {
                return false;
            }
            else
            {
                TimeSpan ts = _gameInfo.TimeLimitLastTurnDate.Value.AddMinutes(_gameInfo.TurnTimeLimitMinutes.Value) - NetworkService.ApproximateServerTime;
                if (ts.TotalSeconds <= 0)
                {
                    return false;
                }
                return true;
            }
        }
    }

    public bool IsRanked
    {
        // Returns false when no game has been set, which lets manager handlers and clock
        // predicates read it safely.
        get { return _gameInfo == null ? false : _gameInfo.IsRanked; }
    }

    /// <summary>
    /// Works optimistically: the button hides and the text changes before the server answers. A
    /// null response counts as success, and only a response carrying an Error restores the button
    /// and shows an alert.
    /// </summary>
    public void NudgeUser()
    {
        SetupAnalyticsCardTypeAndPosition();
        _analyticsEvent.ActionButton = "nudge";
        DomainEvents.Raise(_analyticsEvent);
        
        _hasNudged = true;

        CommonServiceFactory.GetService<GamesManager>().NudgeUser(_gameInfo.GameId, (Response response) =>
        {
            if (response != null && response.Error != null)
            {
                _hasNudged = false;
                DomainEvents.Raise(new AlertEvent
                {
                    Title = LocalizationManager.GetString("NudgeFailedTitle", "Nudge Failed", "Shown as the title of a popup message when there is an error nudging a user"),
                    Message = LocalizationManager.GetString("NudgeFailedMessage", "There was a problem nudging this user, please try again later.", "Shown as the body of a popup message when there's an error nudging a user"),
                });
            }

            RaisePropertyChanged("ShowNudge", ShowNudge);
            RaisePropertyChanged("PvpActionText", PvpActionText);
            RaisePropertyChanged("ShowActionButton", ShowActionButton);
        });

        // false is passed directly here because _hasNudged was just set, so ShowNudge would
        // compute false anyway.
        RaisePropertyChanged("ShowNudge", false);
        RaisePropertyChanged("PvpActionText", PvpActionText);
        RaisePropertyChanged("ShowActionButton", ShowActionButton);
    }

    public bool NewChatMessage
    {
        get { return _gameInfo != null && _gameInfo.UnreadMessageCount > 0; }
    }

    /// <summary>
    /// Setting true creates a popup reservation only if none is held, so repeated true values reuse
    /// one popup. Setting false releases the reservation and drops it.
    /// </summary>
    public bool IsLoading
    {
        get { return _isLoading; }
        set
        {
            _isLoading = value;
            if (_isLoading)
            {
                if (_popup == null)
                {
                    _popup = new IndeterminateOperationPopup();
                }
            }
            else
            {
                if (_popup != null)
                {
                    _popup.ReleaseReservation();
                    _popup = null;
                }
            }
            RaisePropertyChanged("IsLoading", value);
        }
    }

    

    /// <summary>
    /// A game counts as PvP whenever it is none of tournament, ranked, fast play or gift, so local
    /// games are PvP too.
    /// </summary>
    public bool IsPvP
    {
        get { return !IsTournament && !IsRanked && !IsFastPlay && !IsGiftGame; }
    }

    public bool IsGiftGame
    {
        get { return _gameInfo.IsGiftGame(); }
    }

    public bool IsGiftGameNormalCell
    {
        get
        {
            // With the RecurringChallenges feature off, no gift cell uses the normal gift layout.
            if (!Singleton<FeatureService>.Instance.HasFeature("RecurringChallenges")) { return false; }

            return IsGiftGame && !IsRecipientGiftGameNotStarted;
        }
    }

    public bool IsRecipientGiftGameNotStarted
    {
        // A gift game not yet started by its recipient: the user is not Player1, it is the user's
        // turn, and the status is Challenged.
        get { return IsGiftGame && IsRecipientPlayer && _gameInfo.IsYourTurn && _gameInfo.Status == GameStatus.Challenged; }
    }

    public string GiftingGameRecipientSubtitle
    {
        // A localized prefix with a dice sprite tag appended after it.
        get { return LocalizationManager.GetString("RChallengeGiftGameCellRecipientSubtitle", "Sent you ", "When recipient player receives invitation to play and has not started yet the game") + CommodityStringHelper.GetSprite("MisteryDice"); }
    }

    private bool IsRecipientPlayer
    {
        // The recipient is whoever is not Player1. This reads Player1 and the current user without
        // null checks.
        get { return _gameInfo.Player1.UserId != CommonServiceFactory.GetService<UserService>().User.Id; }
    }

    public bool ShowLevel
    {
        // Shows the level when no game is set. Otherwise the level is hidden for local and ranked
        // games.
        get { return _gameInfo == null ? true : _gameInfo.IsLocalGame() == false && IsRanked == false; }
    }

    public bool IsYourTurn
    {
        // A finished game is never "your turn", even if the DTO's flag is still set.
        get { return !_gameInfo.IsGameOver && _gameInfo.IsYourTurn; }
    }

    public bool IsYourTurnOrLocal
    {
        get { return IsYourTurn || _gameInfo.IsLocalGame(); }
    }

    public bool IsYourTurnOrLocalOrGameOver
    {
        get { return IsYourTurnOrLocal || IsGameOver; }
    }

    public bool IsGameOver
    {
        get { return _gameInfo.IsGameOver; }
    }

    public string OpponentName
    {
        // The opponent's presence string is put before the name, and the result is passed through
        // SwapSearchingText.
        get { return LocalizationManager.SwapSearchingText(_gameInfo.GetOpponentPresenceString() + _gameInfo.OpponentName); }
    }

    public Sprite OpponentPicture
    {
        get { return _opponentPicture; }
    }

    public Sprite OpponentVanityFrame
    {
        get
        {
            // Falls back to the default frame until a frame sprite has loaded.
            if (_opponentVanityFrame != null)
            {
                return _opponentVanityFrame;
            }
            else
            {
                return CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
            }
        }
    }

    public Sprite LevelImage
    {
        get
        {
            return CommonServiceFactory.GetService<StaticImages>().LevelBadgeImageSprite(_opponentLevel);
        }
    }

    public Sprite GameCellBackgroundImage
    {
        get
        {
            if (IsGiftGame)
            {
                return CommonServiceFactory.GetService<WeeklyChallengeStaticImages>().GiftGameCellBackground;
            }
            // Only gift games have a background sprite. Every other cell gets null.
            return null;
        }
    }

    public int Level
    {
        get { return _opponentLevel; }
    }

    public Color BadgeTitleColor
    {
        get
        {
            return CommonServiceFactory.GetService<StaticImages>().GetBadgeTitleColorForLevel(_opponentLevel);
        }
    }


    public string LocalizedTurnString
    {
        get
        {
            // Checks run in a fixed order. No last move shows a finding or no-turns text. A local
            // game shows the raw move text. A roll with a date shows the roll and the elapsed
            // time. A roll alone shows just the roll. Anything else shows no-turns.
            if (string.IsNullOrEmpty(_gameInfo.LastMove))
            {
                if (_gameInfo.Status == GameStatus.FindingOpponent)
                {
                    return LocalizationManager.GetString("FindingOpponent", "Currently finding you an opponent", "Detail text in game cells in the main menu");
                }
                return LocalizationManager.GetString("NoTurns", "No turns have been made", "Detail text in game cells in the main menu, shown in place of the opponent's last move");
            }
            if (_gameInfo.IsLocalGame())
            {
                return _gameInfo.LastMove;
            }
            if (_gameInfo.LastMoveDate.HasValue && _gameInfo.LastRoll != null)
            {
                // The two ~ slots take the last-roll text and then the time since the last move,
                // in that order.
                return LocalizationManager.GetString("GameLastMoveSummaryV2", "~, ~", "Shown on game cells in the main menu where 0 is the player's last move and 1 is the elapsed time since the last move").LeanFormat(CreateStringFromLastRoll(), _gameInfo.LastMoveDate.Value.LocalizedTimeSince());
            }

            if (_gameInfo.LastRoll != null)
            {
                return CreateStringFromLastRoll();
            }

            return LocalizationManager.GetString("NoTurns", "No turns have been made", "Detail text in game cells in the main menu, shown in place of the opponent's last move");
        }
    }

    private string CreateStringFromLastRoll()
    {
        // The stored category ordinal is cast to RollCategory to look up its localized name, which
        // goes after the points.
        return LocalizationManager.GetString("LastRollString", "~, ~", "String to show for last roll").LeanFormat(_gameInfo.LastRoll.Points, RollCategoryLocalizedNames.GetLocalizedName((RollCategory)_gameInfo.LastRoll.CategoryOrdinal));
    }

    public string GameOverSummary
    {
        get
        {
            // Stays empty when there is no game or no signed-in user, and for any status not
            // handled below.
            string gameOverSummary = string.Empty;
            UserService userService = CommonServiceFactory.GetService<UserService>();

            if (_gameInfo != null && userService.User != null)
            {
                if (_gameInfo.Status == GameStatus.Declined)
                {
                    // In a declined game, the user declined if they are Player2; otherwise the
                    // user was declined.
                    if (_gameInfo.Status == GameStatus.Declined && _gameInfo.Player2.UserId == userService.User.Id)
                    {
                        gameOverSummary = LocalizationManager.GetString("GameOverYouDeclined", "You declined", "Shown as the game over blurb in game cells on the main menu");
                    }
                    else
                    {
                        gameOverSummary = LocalizationManager.GetString("GameOverTheyDeclined", "You were declined", "Shown as the game over blurb in game cells on the main menu");
                    }
                }
                else if (_gameInfo.Status == GameStatus.TimeLimitExpired)
                {
                    // An expired time limit is reported as a win only for the player whose id
                    // matches WinningPlayerId.
                    if (userService.User.Id == _gameInfo.WinningPlayerId)
                    {
                        gameOverSummary = LocalizationManager.GetString("GameOverYouWon", "You won!", "Shown as the game over blurb in game cells on the main menu");
                    }
                    else
                    {
                        gameOverSummary = LocalizationManager.GetString("GameOverTheyWon", "You lost!", "Shown as the game over blurb in game cells on the main menu");
                    }
                }
                else if (_gameInfo.Status == GameStatus.Tied)
                {
                    gameOverSummary = LocalizationManager.GetString("GameOverTied", "You tied!", "Shown as the game over blurb in game cells on the main menu");
                }
                else if (_gameInfo.Status == GameStatus.AbandonedResignation)
                {
                    // In a resignation, the resigning player sees "forfeited" and the other player
                    // sees a win.
                    if (userService.User.Id == _gameInfo.ResigningPlayerId)
                    {
                        gameOverSummary = LocalizationManager.GetString("GameOverYouForfeited", "You forfeited", "Shown as the game over blurb in game cells on the main menu");
                    }
                    else
                    {
                        gameOverSummary = LocalizationManager.GetString("GameOverYouWon", "You won!", "Shown as the game over blurb in game cells on the main menu");
                    }
                }
            }

            return gameOverSummary;
        }
    }

    public string FinalScore
    {
        get
        {
            if (_gameInfo == null || _gameInfo.Player1 == null || _gameInfo.Player2 == null)
            {
                return null;
            }

            // Player1's score comes first, whichever side the user is on.
            return LocalizationManager.GetString("FinalScore", "~ to ~", "Final score shown on game cell.").LeanFormat(_gameInfo.Player1.Score, _gameInfo.Player2.Score);
        }
    }

    private void GetOpponentPicture()
    {
        var textureManager = CommonServiceFactory.GetService<TextureManager>();
        // Releases the previously downloaded texture, but never the shared default picture's.
        if (_opponentPicture != null && _opponentPicture != defaultProfilePicture)
        {
            textureManager.ReleaseTexture(_opponentPicture.texture);
        }
        _opponentPicture = defaultProfilePicture;
        // Unity cannot start a coroutine on an inactive GameObject, so an inactive cell keeps the
        // default picture until a later SetData runs.
        if (gameObject.activeInHierarchy)
        {
            // A download that ends after the cell took another opponent's game is dropped.
            int opponentUserId = _gameInfo.OpponentUserId;
            StartCoroutine(textureManager.GetSprite(_gameInfo.OpponentPictureUrlMedium,
                true, delegate(Sprite texture)
                {
                    if (opponentUserId != _gameInfo.OpponentUserId)
                    {
                        return;
                    }
                    // Recording the id here means a later SetData for the same opponent skips the
                    // download.
                    _opponentPicture = texture;
                    _loadedOpponentPictureUserId = _gameInfo.OpponentUserId;
                    RaisePropertyChanged("OpponentPicture", OpponentPicture);
                }));
        }
    }

    public string TurnsRemaining
    {
        get
        {
            if (_gameInfo == null || _gameInfo.Player1 == null)
            {
                return null;
            }

            // Counts down from 13 using Player1's turn count. For example, a TurnCount of 5 gives
            // "8 Turns left to play!".
            return LocalizationManager.GetString("TurnsRemainingV2", "~ Turns left to play!", "Shown on main menu game cells").LeanFormat(13 - _gameInfo.Player1.TurnCount);
        }
    }

    public bool IsTournament
    {
        get { return _gameInfo.IsTournament(); }
    }

    public bool IsTournamentOrFastPlay
    {
        get { return IsTournament || IsFastPlay; }
    }

    public Sprite TournamentImage
    {
        get
        {
            var staticImages = CommonServiceFactory.GetService<StaticImages>();
            // Deluxe tournaments get the premium icon. All others, including games with no type,
            // get the default icon.
            if (_gameInfo.TournamentType.HasValue && _gameInfo.TournamentType == TournamentType.Deluxe)
            {
                return staticImages.DefaultPremiumTournamentIconSprite;
            }
            return staticImages.DefaultTournamentIconSprite;
        }
    }

    public string TournamentName
    {
        get
        {
            // Returns the literal fallback name whenever the manager, the game, the type, the
            // current tournament or its metadata is missing.
            if (_tournamentManager == null || _gameInfo == null || !_gameInfo.TournamentType.HasValue)
            {
                return "Tournament";
            }
            var tt = _gameInfo.TournamentType.Value;
            var currentTournament = _tournamentManager.GetCurrentTournament(tt);
            if (currentTournament == null || currentTournament.TournamentMetadata == null)
            {
                return "Tournament";
            }
            return currentTournament.TournamentMetadata.Name ?? "Tournament";
        }
    }

    public bool IsGiftingGame
    {
        get { return _gameInfo.IsGiftGame(); }
    }

    public string TimeRemaining
    {
        get
        {
            // Only games with an expiration show this. For example, an expiration 90 seconds away
            // gives "Ends in:" plus FriendlyText of 90 seconds, and any negative remainder gives
            // "Ended".
            if (_gameInfo.Expiration.HasValue)
            {
                TimeSpan timeRemaining = _gameInfo.Expiration.Value - NetworkService.ApproximateServerTime;
                if (timeRemaining.TotalSeconds < 0)
                {
                    return LocalizationManager.GetString("GameCellTimeRemainingPast", "Ended", "Shown as the time remaining on main menu game cells when the end time has passed");
                }
                return LocalizationManager.GetString("CellEndTimerV2", "Ends in: ~", "Timer shown on event cell").LeanFormat(timeRemaining.FriendlyText());
            }

            return null;
        }
    }

    public string ShortTimeRemaining
    {
        get
        {
            // Unlike TimeRemaining, there is no past check, so a passed expiration gives
            // FriendlyText of a negative span.
            if (_gameInfo.Expiration.HasValue)
            {
                TimeSpan timeRemaining = _gameInfo.Expiration.Value - NetworkService.ApproximateServerTime;
                return timeRemaining.FriendlyText();
            }

            return null;
        }
    }

    public string TurnClock
    {
        get
        {
            // Matchmaking text takes precedence over any clock.
            if (_gameInfo.Status == GameStatus.FindingOpponent)
            {
                return LocalizationManager.GetString("FindingOpponent", "Currently finding you an opponent", "Detail text in game cells in the main menu");
            }

            if (!_gameInfo.TimeLimitLastTurnDate.HasValue || !_gameInfo.TurnTimeLimitMinutes.HasValue)
            {
                return null;
            }

            // Uses the same deadline as IsRankedTimerCountdown. Zero or less shows "Expired";
            // otherwise the remaining time is shown in bold.
            TimeSpan ts = _gameInfo.TimeLimitLastTurnDate.Value.AddMinutes(_gameInfo.TurnTimeLimitMinutes.Value) - NetworkService.ApproximateServerTime;
            if (ts.TotalSeconds <= 0)
            {
                return LocalizationManager.GetString("RankedTimerExpired", "Expired", "Shown as the time remaining on a main menu game cell when the time to play has elapsed");
            }
            return LocalizationManager.GetString("RankedTimer", "Turn Clock: <b>~</b>", "Timer shown on event cell").LeanFormat(ts.FriendlyText());
        }
    }

    /// <summary>
    /// Runs once a second: it waits, raises the three clock properties, then starts a fresh copy of
    /// itself in the clock's field instead of looping, while the game still needs its clock. A new
    /// SetData or enable therefore replaces the running clock rather than adding another.
    /// </summary>
    private IEnumerator UpdateTurnClock()
    {
        // The first raise comes one second after start. SetData and the manager handlers have
        // already raised these values once.
        yield return new WaitForSeconds(1f);
        RaisePropertyChanged("TurnClock", TurnClock);
        RaisePropertyChanged("TimeRemaining", TimeRemaining);
        RaisePropertyChanged("ShortTimeRemaining", ShortTimeRemaining);
        this.StartOrRestartCoroutine(ref _updateTurnClockCoroutine, UpdateTurnClock(), () => (IsRanked && !IsGameOver) || IsTournament);
    }

    public string RankedPrizeText
    {
        get
        {
            // Shows only the first win reward, as its quantity followed by a commodity sprite
            // tinted with a theme color.
            if (_rankedPlayManager == null || _rankedPlayManager.GetCurrentTier() == null || _rankedPlayManager.GetCurrentTier().WinRewards.Length == 0)
            {
                return null;
            }
            return LocalizationManager.GetString("RankedPrize", "Winner gets <b>~</b>", "Prize shown on ranked cell").LeanFormat(_rankedPlayManager.GetCurrentTier().WinRewards[0].Quantity + CommodityStringHelper.GetColoredSprite(_rankedPlayManager.GetCurrentTier().WinRewards[0].CommodityKey, ActiveColorDatabase.Instance.ColorDatabase.GetEntry("WBThemeColorLightTextOnLightBackgroundContrast").colorValue));
        }
    }

    public Sprite RankedPlayRankBadge
    {
        get
        {
            // The badge comes from the active season's win count and master win streak. It is null
            // with no manager or no active season.
            return (_rankedPlayManager == null || _rankedPlayManager.ActiveSeason == null) ? null : _rankedPlayManager.GetRankImage(_rankedPlayManager.ActiveSeason.Player.Rank.Wins, _rankedPlayManager.ActiveSeason.Player.Rank.MasterWinStreak);
        }
    }

    public bool IsFastPlay
    {
        get { return _gameInfo.IsFastPlay(); }
    }

    public Sprite FastPlayImage
    {
        get
        {
            var staticImages = CommonServiceFactory.GetService<StaticImages>();
            string tierName = TierName;
            Sprite sprite;

            // Matching is by substring in a fixed order: Bronze, then Silver, then Gold. For
            // example, a tier named "Gold Rush" gets the gold icon, and an empty TierName gets the
            // default icon.
            if (tierName.Contains("Bronze"))
            {
                sprite = staticImages.DefaultFastPlayBronzeIconSprite;
            }
            else if (tierName.Contains("Silver"))
            {
                sprite = staticImages.DefaultFastPlaySilverIconSprite;
            }
            else if (tierName.Contains("Gold"))
            {
                sprite = staticImages.DefaultFastPlayGoldIconSprite;
            }
            else
            {
                sprite = staticImages.DefaultFastPlayIconSprite;
            }

            return sprite;
        }
    }

    public string FastPlayName
    {
        get { return LocalizationManager.GetString("FastPlayNameV2", "~ Fast Play", "Shown on game summary cells").LeanFormat(TierName); }
    }

    public string TierName
    {
        get
        {
            // Empty when the fast-play manager is missing or when neither a room nor a tier model
            // is found.
            string result = string.Empty;
            
            if (_fastPlayManager != null)
            {
                // A room id takes precedence over a tier id. The tier id is used only for games
                // that have no room.
                if (_gameInfo.SitAndGoRoomId != null)
                {
                    SitAndGoPlayerModel model = _fastPlayManager.GetModelForRoomId(_gameInfo.SitAndGoRoomId);
                    if (model != null && model.SitAndGoTier != null)
                    {
                        result = model.SitAndGoTier.TierName;
                    }
                }
                else if (_gameInfo.SitAndGoTierId != null && _gameInfo.SitAndGoTierId.HasValue)
                {
                    SitAndGoTierModel model = _fastPlayManager.GetModelForTierId(_gameInfo.SitAndGoTierId.Value);
                    if (model != null && model.TierMetadata != null)
                    {
                        result = model.TierMetadata.TierName;
                    }
                }
            }

            return result;
        }
    }

    public string Score
    {
        get
        {
            // Fast-play games take the score from the room model and fall back to 0 if the model
            // is missing. Other games use Player1's score.
            long score = 0;
            if (_gameInfo.SitAndGoRoomId != null)
            {
                if (_fastPlayManager != null)
                {
                    SitAndGoPlayerModel model = _fastPlayManager.GetModelForRoomId(_gameInfo.SitAndGoRoomId);
                    if (model != null)
                    {
                        score = model.Score;
                    }
                }
            }
            else if (_gameInfo != null && _gameInfo.Player1 != null)
            {
                score = _gameInfo.Player1.Score;
            }
            return LocalizationManager.GetString("ScoreV2", "Score: ~", "Shown on game summary cell").LeanFormat(score);
        }
    }

    public string Rank
    {
        get
        {
            if (_fastPlayManager == null || _gameInfo.SitAndGoRoomId == null)
            {
                return null;
            }
            // Shows a rank out of the tier's maximum player count, for example "Standing: 3/8". It
            // is null when the manager, room id, model or tier is missing.
            SitAndGoPlayerModel model = _fastPlayManager.GetModelForRoomId(_gameInfo.SitAndGoRoomId);
            if (model == null || model.SitAndGoTier == null)
            {
                return null;
            }
            return LocalizationManager.GetString("StandingV2", "Standing: ~/~", "Shown on game summary cell").LeanFormat(model.Rank, model.SitAndGoTier.MaxPlayers);
        }
    }

    public Sprite GiftingGameRewardImage
    {
        get
        {
            Sprite rewardImage = null;
            var staticImages = CommonServiceFactory.GetService<WeeklyChallengeStaticImages>();
            // True when Player2's id equals the opponent id, meaning the opponent is in the
            // Player2 slot. That case gets the mega box image; otherwise the mystery dice image is
            // used.
            bool iAmTheOpponent = _gameInfo.Player2.UserId == _gameInfo.OpponentUserId;
            rewardImage = iAmTheOpponent ? staticImages.MegaBoxCircle : staticImages.MysteryDiceWithShadow;
            return rewardImage;
        }
    }

    public bool IsDms
    {
        get { return false; }
    }

    public string PvpActionText
    {
        get
        {
            // Checks run in order: "Play" for your turn or a local game, then "Nudged" or "Their
            // Turn" for a game still running, then "View" for a finished game.
            if (IsYourTurn || _gameInfo.IsLocalGame())
            {
                return LocalizationManager.GetString("Play");
            }
            if (!IsGameOver && !IsYourTurn)
            {
                return _hasNudged ? LocalizationManager.GetString("Nudged", "Nudged", "Text to show after opponent is nudged") : LocalizationManager.GetString("TheirTurn", "Their Turn", "Generic text to represent games in their turn status");
            }
            if (IsGameOver)
            {
                return LocalizationManager.GetString("View");
            }
            return LocalizationManager.GetString("Play");
        }
    }

    public Color BackdropColor
    {
        get
        {
            // Game over takes precedence over your turn. Everything else is black.
            return IsGameOver ? Color.green : IsYourTurn ? Color.blue : Color.black;
        }
    }

    //UIElements
    public string LastTurnTime
    {
        get
        {
            // Takes the absolute gap between the last move and server time, then keeps only the
            // first space-separated token of FriendlyText. For example, if FriendlyText returned
            // "3h 20m", the cell would show "3h".
            if (_gameInfo.LastMoveDate.HasValue)
            {
                TimeSpan timeSinceLastMove = _gameInfo.LastMoveDate.Value - NetworkService.ApproximateServerTime;
                if (timeSinceLastMove.TotalSeconds < 0)
                {
                    timeSinceLastMove = NetworkService.ApproximateServerTime - _gameInfo.LastMoveDate.Value;
                }
                return LocalizationManager.GetString("CellEndTimerV3", "~", "Timer shown on new UX Game Cells").LeanFormat(timeSinceLastMove.FriendlyText().Split(' ').Get(0, string.Empty));
            }
            return null;
        }
    }

    public float ActionButtonAlpha
    {
        // Dims the button to half opacity unless the user can act now.
        get { return (IsYourTurn || _gameInfo.IsLocalGame()) ? 1 : 0.5f; }
    }

    public bool ShowTimer
    {
        get { return LastTurnTime != null; }
    }

    public bool ShowActionButton
    {
        // The button shows when there is something to do: play, nudge or view a finished game.
        get { return IsYourTurn || _gameInfo.IsLocalGame() || ShowNudge || IsGameOver; }
    }

    private void RaiseForDisabledState()
    {
        // Raised only from OnEnable and not in the full refresh list, so an onboarding change
        // shows up on the next enable.
        RaisePropertyChanged("DisableCell", DisableCell);
        RaisePropertyChanged("OpponentNameColor", OpponentNameColor);
    }

    public bool DisableCell
    {
        get
        {
            // Read from the onboarding service on every access. OpenGame also checks it to block
            // taps.
            return CommonServiceFactory.GetService<OnboardingManager>().ShouldDisableEotoCell;
        }
    }

    public Color OpponentNameColor
    {
        // Disabled cells grey the name. Otherwise the name uses a theme color from the active
        // color database.
        get { return DisableCell ? Color.grey : ActiveColorDatabase.Instance.ColorDatabase.GetEntry("UXV5ThemeColorNextGameMainText").colorValue; }
    }
}
