using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dice.Client;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.Networking;
using Dice.Client.Modules.UI;
using RentaFen;
using Opencoding.CommandHandlerSystem;
using Cymetec;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Common.Modules.Buffs;
using TorneVik.Dice.Common;
using TorneVik.Dice.Common.Modules;

[Dice.Client.RegisteredSingleton("DiceUXV5", (string)null)]
public class LuckyDiceChallengeManager : PropertyNotifyingMonoBehaviour
{
    public const string BossChallengeKey = "norsavan-lucky-dice";

    private bool _hasPendingSaves;
    private Dictionary<string, BossChallengeDto> _luckyDice = new Dictionary<string, BossChallengeDto>();
    private PvEGameModel _game;
    private bool _isLoading;
    private IndeterminateOperationPopup _popup;
    private bool _isLuckyDiceBuffActive;

    #region BossChallenge ChallengeInfo Vars Getters and Setters
    public bool IsLuckyDiceBuffActive
    {
        get { return _isLuckyDiceBuffActive; }
        set { _isLuckyDiceBuffActive = value; 
            RaisePropertyChanged("IsLuckyDiceBuffActive");
        }
    }
    private PlayerInfoManager _playerInfoManager;

    /// <summary>
    /// Gets the Player Info Manager.
    /// </summary>
    public PlayerInfoManager PlayerInfoManager
    {
        get { return _playerInfoManager; }
    }

    public IEnumerable<BossChallengeDto> LuckyDiceInfo
    {
        get { return _luckyDice.Values.NullSafeEnumerable(); }
    }

    private BossChallengeDto _luckyDiceChallengeDto;
    public BossChallengeDto LuckyDiceChallengeDto { get { return _luckyDiceChallengeDto; } }

    private UserBuffDto _userBuffs;
    public UserBuffDto UserBuffs
    {
        get { return _userBuffs; }
        set
        {
            _userBuffs = value;
            RaisePropertyChanged("UserBuffs");
        }
    }

    private List<UserBuffDto> _userBuffsActive;
    /// <summary>
    /// User Buffs which have an associated Inventory Item
    /// Currently Luckydice is the only one.
    /// </summary>
    public List<UserBuffDto> UserBuffsActive
    {
        get { return _userBuffsActive; }
        set
        {
            _userBuffsActive = value;
            RaisePropertyChanged("UserBuffs");
        }
    }

    private DateTime? _nextChallengeAvailable;

    /// <summary>
    /// Filename for cached luckydice data
    /// </summary>
    string CachedLuckyDiceFilename
    {
        get
        {
            return System.IO.Path.Combine(IOUtility.PersistentDataPath, "LuckyDice-v1.dat");
        }
    }

    /// <summary>
    /// Returns the title of the Lucky Dice lobby cell.
    /// </summary>    
    public string LuckyDiceLobbyCellTitle
    {
        get { return LocalizationManager.GetString("LuckyDiceChallengeTitle", "Norsavan's Lucky Dice", "Title displayed in the lucky dice end screen header"); }
    }

    /// <summary>
    /// Gets or sets a value indicating whether luckydice is updating.
    /// </summary>
    public bool IsUpdating { get; private set; }

    /// <summary>
    /// True if updating is complete and the lucky dice challenges are loaded.
    /// </summary>
    public bool AreLuckyDiceChallengesLoaded { get; private set; }

    /// <summary>
    /// The next challenge available.
    /// </summary>
    public DateTime? NextChallengeAvailable
    {
        get { return _nextChallengeAvailable; }
        set
        {
            _nextChallengeAvailable = value;
            RaisePropertyChanged("NextChallengeAvailable");
            ScheduleNextChallengeReminder();
        }
    }

    private void ScheduleNextChallengeReminder()
    {
        if (_nextChallengeAvailable == null)
        {
            CymetecPlatform.Instance.ClearLocalPushNotifications();
            return;
        }

        const string PLAYERPREFKEY = "ScheduleChallengeReminder";

        //If our next available time is updated, reschedule the local push notification.
        var str = PlayerPrefs.GetString(PLAYERPREFKEY, string.Empty);
        var shouldReschedule = string.IsNullOrEmpty(str);
        if (!shouldReschedule)
        {
            long ticks;
            if (!long.TryParse(str, out ticks))
            {
                shouldReschedule = true;
            }
            else
            {
                shouldReschedule = _nextChallengeAvailable.Value.Ticks != ticks;
            }
        }

        if (shouldReschedule)
        {
            CymetecPlatform.Instance.ClearLocalPushNotifications();

            int secondsDelay = (int)(_nextChallengeAvailable.Value - NetworkService.ApproximateServerTime).TotalSeconds;

            //Only scheduling when the next challenge is more than a minute away.
            if (secondsDelay > TimeSpanExtensions.SecondsPer.Minute)
            {
                CymetecPlatform.Instance.ScheduleLocalPushNotification(LocalizationManager.GetString("LuckyDiceChallengeAvailableNotification",
                    "Norsavan is ready to roll! Challenge her now and win her Lucky Dice.",
                    "The text of a local notification that is shown on the device when the next lucky dice game becomes available.")
                    , secondsDelay + 10); //Adding 10 second buffer time.
                PlayerPrefs.SetString(PLAYERPREFKEY, _nextChallengeAvailable.Value.Ticks.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
        }
    }
    #endregion

    protected void Awake()
    { 
        CommonServiceFactory.Register<LuckyDiceChallengeManager>(this);
    }

    private IEnumerator Start()
    {
        _playerInfoManager = CommonServiceFactory.GetService<PlayerInfoManager>();

        var authManager = CommonServiceFactory.GetService<AuthenticationManager>();
        yield return new WaitWhile(() => !AppConfig.IsTorneVikServicesInitialized || !authManager.IsReadyToPlay);

        // Register to receive updates when boss challenges are updated
        DomainEvents.RegisterDomainEventHandler<DomainEntityReceivedEvent<BossChallengeDto>>((evt) =>
        {
            if (!_hasPendingSaves)
            {
                _hasPendingSaves = true;
                StartCoroutine(SaveLuckyDice());
            }
        });

        UpdateChallengeInfo();
        LoadCachedChallenges();

        DomainEvents.RegisterDomainEventHandler<UserLoggedInEvent>((evt) =>
        {
            // Update to catch any changes since cached.
            if (AreLuckyDiceChallengesLoaded)
            {
                UpdateChallenges((error, game) =>
                {
                    if (error != null || game == null)
                        DomainEvents.Raise(new AlertEvent
                        {
                            Title = LocalizationManager.GetString("OpenGameErrorTitle"),
                            Message = LocalizationManager.GetString("OpenGameErrorMessage")
                        });
                    else
                        UpdateChallengeInfo();
                });
            }
            else
            {
                LoadCachedChallenges();
            }
        });

        DomainEvents.RegisterDomainEventHandler<DeepLinkRequestedEvent>((evt) =>
        {
            if (evt.Uri.Host == "game" && evt.Uri.AbsolutePath.Equals("/luckydiceevent", StringComparison.OrdinalIgnoreCase))
            {
                HandleLuckyDiceChallenge();
            }
        });

        DomainEvents.RegisterDomainEventHandler<LuckyDiceGameOverEvent>((evt) =>
        {
            UpdateChallenges((error, game) =>
                {
                    if (error == null || game != null)
                    {
                        if (evt != null)
                        {
                            HandleLuckyDiceGameOverEvent(evt);
                        }
                    }
                });
        });
    }

    /// <summary>
    /// Updates the Lucky Dice challenge information.
    /// It is used for the initial cell setup so we don't have to fetch all the challenges.
    /// </summary>
    public void UpdateChallengeInfo(Action<Error, BossChallengeDto> handler = null)
    {
        NetworkRequest request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>()
            .GetLuckyDiceChallenge(response =>
                {
                    if (response.Error == null && response.Data != null)
                    {
                        _game = response.Data.Game;
                        RaisePropertyChanged("LuckyDiceChallengeDto");
                        RaisePropertyChanged("LuckyDiceInfo");
                    }
                    else if (!AppConfig.IsUnitTest)
                    {
                        DomainEvents.Raise(new AlertEvent
                                               {
                                                   Title = LocalizationManager.GetString("OpenGameErrorTitle"),
                                                   Message = LocalizationManager.GetString("OpenGameErrorMessage")
                                               });
                    }
                    if (handler != null)
                    {
                        handler(response.Error, _luckyDiceChallengeDto);
                    }
                }, BossChallengeKey);
        NetworkService.QueueNetworkRequest(request);
    }

    private void LoadCachedChallenges()
    {
        LocalStorage.GetObjectAsync<List<BossChallengeDto>>(CachedLuckyDiceFilename, cachedChallenges =>
        {
            if (cachedChallenges != null)
            {
                foreach (var boss in cachedChallenges)
                {
                    _luckyDice[boss.BossKey] = boss;
                }

                RaisePropertyChanged("LuckyDiceChallengeDto");
                RaisePropertyChanged("LuckyDiceInfo");
            }
        });

        UpdateChallenges((error, game) =>
        {
            if (error != null || game == null)
            {
                if (!AppConfig.IsUnitTest)
                {
                    DomainEvents.Raise(new AlertEvent
                    {
                        Title = LocalizationManager.GetString("OpenGameErrorTitle"),
                        Message = LocalizationManager.GetString("OpenGameErrorMessage")
                    });
                }
            }
        });
    }

    /// <summary>
    /// Updates all the Lucky Dice challenges so we can look all the challenge result
    /// after the game.
    /// </summary>
    /// <param name="handler">Callback handler to call on completion of the request.</param>
    public void UpdateChallenges(Action<Error, BossChallengeDto> handler, Action onComplete = null)
    {
        IsUpdating = true;
        NetworkRequest request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>()
            .GetLuckyDiceChallenges(response =>
            {
                if (response.Error == null && response.Data != null)
                {
                    _luckyDice.Clear();
                    foreach (var boss in response.Data.BossChallenges)
                    {
                        if (boss.BossKey == BossChallengeKey)
                        {
                            _luckyDiceChallengeDto = boss;
                            _luckyDice[boss.BossKey] = boss;
                            DomainEvents.Raise(new DomainEntityReceivedEvent<BossChallengeDto> { Entity = boss });
                            break;
                        }
                    }
                    LocalStorage.SaveObjectAsync(CachedLuckyDiceFilename,
                        new List<BossChallengeDto>(_luckyDice.Values));
                    RaisePropertyChanged("LuckyDiceChallengeDto");
                    RaisePropertyChanged("LuckyDiceInfo");
                    AreLuckyDiceChallengesLoaded = true;
                }
                else if (!AppConfig.IsUnitTest)
                {
                    DomainEvents.Raise(new AlertEvent
                    {
                        Title = LocalizationManager.GetString("OpenGameErrorTitle"),
                        Message = LocalizationManager.GetString("OpenGameErrorMessage")
                    });
                }

                if (handler != null)
                {
                    handler(response.Error, _luckyDiceChallengeDto);
                }

                IsUpdating = false;
                if (onComplete != null) onComplete();                
            });
        NetworkService.QueueNetworkRequest(request);
    }

    private void HandleLuckyDiceGameOverEvent(LuckyDiceGameOverEvent evt)
    {
        //Update the Lucky Dice Handler.
        if(evt != null)
        {
            UpdateChallengeInfo((error, game) =>
            {
                //If we error. Show an error dialog.
                if (error != null || game == null)
                {
                    DomainEvents.Raise(new AlertEvent
                    {
                        Title = LocalizationManager.GetString("OpenGameErrorTitle"),
                        Message = LocalizationManager.GetString("OpenGameErrorMessage")
                    });
                }
            });

            //Game is over, we won. So update the buffs.
            if (evt.LuckyDiceInfo != null && evt.LuckyDiceInfo.Status == PvEGameStatus.PlayerWon)
            {
                UpdateLuckyDiceBuffActive();
            }
        }
    }

    /// <summary>
    /// Saves all boss challenges. We update this file only once when data changes because stats are
    /// not useful in real-time, like friends boards, so we can avoid writing such lists to disk frequently.
    /// </summary>
    private IEnumerator SaveLuckyDice()
    {
        yield return null; // just let things go for a frame

        if (_hasPendingSaves)
        {
            LocalStorage.SaveObjectAsync(CachedLuckyDiceFilename, new List<BossChallengeDto>(_luckyDice.Values));
            _hasPendingSaves = false;
        }

        RaisePropertyChanged("LuckyDiceInfo");
    }

    #region Methods to Start an entry into Lucky Dice Game
    /// <summary>
    /// Handles the Lucky Dice challenge.
    /// If the challenge is in progress, then load the Game.
    /// Else, Start a game.
    /// </summary>
    public void HandleLuckyDiceChallenge()
    {
        if (_luckyDiceChallengeDto != null)
        {
            //Loads an in-progress game.
            if (_luckyDiceChallengeDto.Status == PvEGameStatus.InProgress)
            {
                LoadGame();
            }
            else if (LuckyDiceChallengeDto.Status == PvEGameStatus.PlayerWon)
            {
                TimeSpan? timespan = LuckyDiceChallengeDto.NextChallengeAvailable - NetworkService.ApproximateServerTime;
                if(timespan.Value.TotalSeconds <= 0)
                {
                    UpdateChallenges(null, () => UpdateChallengeInfo((error, game) =>
                    {
                        if (error == null && game != null && game.Status == PvEGameStatus.Available)
                            OpenConfirmationDialog(StartGame);
                    }));
                }
                else
                {
                    DomainEvents.Raise(new AlertEvent
                    {
                        Title = LocalizationManager.GetString("LuckyDiceChallengeTitle"),
                        Message = String.Format(
                                        LocalizationManager.GetString("LuckyDiceBuffActiveTimerMessage",
                                        "You get to play with my lucky dice for the next {0}. \nWhen you play with them, you'll earn experience points on every roll.",
                                        "Title displayed in the lucky dice end screen after lucky dice redeemed"), timespan.Value.FriendlyText(0)),                        
                        ActionLabel = LocalizationManager.GetString("Continue"),
                    });   
                }
                
            }
            //Give the User a confirmation dialog before the game starts.
            else
            {
                OpenConfirmationDialog(StartGame);
            }
        }
    }

    void OpenConfirmationDialog(Action callback)
    {
        if (_luckyDiceChallengeDto != null && CommonServiceFactory.ServiceExists<LuckyDiceConfirmDialogViewModel>())
        {
            var confirmDialog = CommonServiceFactory.GetService<LuckyDiceConfirmDialogViewModel>();
            
            //After a failed attempt, you need to pay to retry.
            int numDice = 0;
            if (_luckyDiceChallengeDto.Status == PvEGameStatus.PlayerLost)
            {
                numDice = _luckyDiceChallengeDto.EntryFee != null && _luckyDiceChallengeDto.EntryFee.Quantity != 0 ?
                        _luckyDiceChallengeDto.EntryFee.Quantity : 0;
            }
            confirmDialog.Init(numDice, "BonusRoll");
        
            //Don't really neet to do anything about hiding the banner ads other than
            //hide it. However, if it was already showing prior to the modal dialog it
            //may be completely overwritten. In this case, we want to re-show it.
            var adsManager = CommonServiceFactory.GetService<AdsManager>();
            Action cancelOrClose = () => 
                {
                    adsManager.ShowBanner();
                    DomainEvents.Raise<BannerAdsAvailabilityChangedEvent>();
                };
            confirmDialog.OnOkCallback = callback;
            confirmDialog.OnCancelCallback = cancelOrClose;
            confirmDialog.OnCloseCallback = cancelOrClose;
            
            CommonServiceFactory.GetService<RootViewStack>().Push(confirmDialog, true, true);
      
            // Hide any banner ads present VB-3267
            adsManager.HideBanner();
            DomainEvents.Raise<BannerAdsAvailabilityChangedEvent>();
        }

    }
    /// <summary>
    /// Starts a new game, either you never played or you lost.
    /// </summary>
    private void StartGame()
    {
        if (_luckyDiceChallengeDto != null)
        {
            if (_luckyDiceChallengeDto.Status == PvEGameStatus.Available)
            {
                StartLuckyDiceGame();
            }
            //Startup a game with retry fees
            else if (_luckyDiceChallengeDto.Status == PvEGameStatus.PlayerLost)
            {
                StartLuckyDiceGameWithFees(BossChallengeKey, response =>
                {
                    if (response.Error != null || response.Data == null)
                    {
                        //Show an error if there is no data.
                        DomainEvents.Raise(new AlertEvent
                        {
                            Title = LocalizationManager.GetString("OpenGameErrorTitle"),
                            Message = LocalizationManager.GetString("OpenGameErrorMessage")
                        });
                    }
                });
            }
        }
    }

    /// <summary>
    /// Opens up the Lucky Dice game from the lobby if the game is in progress.
    /// </summary>
    public void OpenLuckyDiceGame()
    {
        CommonServiceFactory.GetService<GameboardsLoader>().GetLuckyDiceGameboardViewModel(gameboardView =>
        {
            gameboardView.ClearAllScores();
            gameboardView.SetLuckyDiceGame(_game, _luckyDiceChallengeDto, true);
            gameboardView.Show(false);
        });
    }

    /// <summary>
    /// Download the Challenge from the server before starting that challenge.
    /// </summary>
    public void DownloadLuckyDiceGameWithFees(string bossKey, Action<Response<PvEMutateGameResponse>> callback)
    {
        NetworkRequest request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().LuckyDiceRetry(bossKey, gameResponse =>
        {
            if (gameResponse.Error == null && gameResponse.Data != null)
            {
                _game = gameResponse.Data.Game;
                UpdateChallenges(null, () =>
                {
                    OpenLuckyDiceGame();
                });
            }
            else
            {
                DomainEvents.Raise(new AlertEvent
                {
                    Title = LocalizationManager.GetString("OpenGameErrorTitle", "Error", "Shown as the title of a popup where an Error occurs."),
                    Message = LocalizationManager.GetString("OpenGameErrorMessage", "There was a problem on our servers while saving your progress. Please try again soon.",
                                    "This message is shown when there is a server error while the user is attempting to save his progress on an expired DMS challenge"),
                });
            }
        });

        NetworkService.QueueNetworkRequest(request);
    }
    #endregion

    #region Lucky Dice Test
    /// <summary>
    /// Auto-plays a turn.
    /// </summary>
    /// <param name="win">If true, forces you to win 1 turn. If false, forces your turn to be high on every roll.</param>
    public void SubmitAutoplayTurn(bool? win, Action<Response<BossChallengeTurnResponse>> callback)
    {
        const bool yesWin = true;
        // Attempt a turn (it will be rejected if the player loses)
        NetworkService.QueueNetworkRequest(CommonServiceFactory.GetService<DiceNetworkRequestFactory>().LuckyDiceAutoPlay(win != null && win == yesWin, callback, BossChallengeKey));
    }

    /// <summary>
    /// Submits the turn.
    /// </summary>
    /// <param name="id">The id.</param>
    /// <param name="turns">The turns.</param>
    /// <param name="rolls">The rolls.</param>
    /// <param name="callback">The callback.</param>
    public void SubmitTurn(String id, int turns, Roll[][] rolls, int categoryId, bool disableRollValidation, Action<Response<BossChallengeTurnResponse>> callback)
    {
        NetworkService.QueueNetworkRequest(CommonServiceFactory.GetService<DiceNetworkRequestFactory>().LuckyDiceSubmitTurn(id, turns, rolls, categoryId, disableRollValidation, callback, BossChallengeKey));
    }

    public void GetLuckyDiceBuff()
    {
        NetworkRequest req = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetBuff("Luckydice", gameResponse =>
        {
            if (gameResponse.Error == null && gameResponse.Data != null)
            {
            }
            else
            {
                DomainEvents.Raise(new AlertEvent
                {
                    Title = LocalizationManager.GetString("GenericErrorMessage", "Error", "Shown as the title of a popup where an Error occurs."),
                    Message = LocalizationManager.GetString("DMSSaveProgressErrorMessage", "There was a problem on our servers while saving your progress. Please try again soon.",
                                    "This message is shown when there is a server error while the user is attempting to save his progress on an expired DMS challenge"),
                });
            }
        });
        NetworkService.QueueNetworkRequest(req);
    }

    /// <summary>
    /// Update Active Lucky Dice State
    /// Using if the user has won at Norsavan's Lucky Dice.
    /// Get all Active Buffs. If the only buff is Lucky Dice. Show the Lucly Dice icon, player has a buff active.
    /// If user does not have an active Lucky Dice buff, hide the icon.
    /// </summary>
    public void UpdateLuckyDiceBuffActive()
    {
        NetworkRequest req = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetBuffsActive(gameResponse =>
        {
            if (gameResponse.Error == null && gameResponse.Data != null)
            {
                _userBuffsActive = gameResponse.Data.ToList();
                if (_userBuffsActive.NullSafeAny())
                {
                    NextChallengeAvailable = LuckyDiceChallengeDto.NextChallengeAvailable;
                    if(NextChallengeAvailable != null)
                        PlayerPrefs.SetString("LuckyDiceBuffEndTime", NextChallengeAvailable.Value.Ticks.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    else
                        PlayerPrefs.SetString("LuckyDiceBuffEndTime", (NetworkService.ApproximateServerTime).Ticks.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
                DomainEvents.Raise(new LuckyDiceBuffsChangedEvent { UserBuffs = _userBuffsActive });
                UpdateNextChallengeAvailable();
            }
        });
        NetworkService.QueueNetworkRequest(req);
    }

    //Checks whether the Lucky Dice buff is still active.
    public void UpdateNextChallengeAvailable()
    {
        var buffEnd = PlayerPrefs.GetString("LuckyDiceBuffEndTime");
        if (!string.IsNullOrEmpty(buffEnd))
        {
            var endTime = new DateTime(long.Parse(buffEnd));
            var amountTime = endTime - NetworkService.ApproximateServerTime;
            IsLuckyDiceBuffActive = amountTime.TotalSeconds > 0;
        }
    }

    #endregion

    /// <summary>
    /// Restarts the lucky dice game.
    /// </summary>
    public void RestartLuckyDiceGame()
    {
        HandleLuckyDiceChallenge();
    }

    /// <summary>
    /// Confirms leaving the lucky dice game.
    /// </summary>
    public void LeaveLuckyDiceGameboard()
    {
        CommonServiceFactory.GetService<RootViewStack>().Pop();
    }

    /// <summary>
    /// Loads the game.
    /// </summary>
    public void LoadGame()
    {
        if (IsLoading == false)
        {
            IsLoading = true;
            DomainEvents.Raise<FullscreenTransitionEvent>(new FullscreenTransitionEvent(FullscreenTransitionState.In));

            UpdateChallengeInfo((error, game) =>
            {
                IsLoading = false;
                if (error != null || game == null)
                {
                    DomainEvents.Raise(new AlertEvent
                    {
                        Title = LocalizationManager.GetString("OpenGameErrorTitle"),
                        Message = LocalizationManager.GetString("OpenGameErrorMessage")
                    });
                }
                else
                {
                    OpenLuckyDiceGame();
                }

                DomainEvents.Raise<FullscreenTransitionEvent>(new FullscreenTransitionEvent(FullscreenTransitionState.Out));
            });
        }
    }

    public bool IsLoading
    {
        get { return _isLoading; }
        set
        {
            _isLoading = value;
            if (_isLoading == true)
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
        }
    }
    #region Test Console Commands
#if !DICE_PROD
    [CommandHandler(Name = "showluckydice_gameover", Description = "Show the Lucky dice game over screen.")]
    public void Test_ShowGameOver()
    {
        CommonServiceFactory.GetService<GameboardsLoader>().GetLuckyDiceGameboardViewModel(gameboardView =>
        {
            if (gameboardView.Game != null && gameboardView.LuckyDiceInfo != null)
            {
                DomainEvents.Raise(new LuckyDiceGameOverEvent { Game = gameboardView.Game, LuckyDiceInfo = gameboardView.LuckyDiceInfo });
            }
        });
    }

#endif
#if !DICE_PROD
    [CommandHandler(Name = "start_luckydicegame", Description = "Start the lucky dice game.")]
#endif
    public void StartLuckyDiceGame()
    {
        OpenLuckyDiceGame();
    }

#if !DICE_PROD
    [CommandHandler(Name = "toggleluckydicebuff", Description = "Toggle visiblity of the Lucky dice buff (Regardless of u owning it)")]
    public void SetLuckyDiceBuffTemp()
    {
        IsLuckyDiceBuffActive = !IsLuckyDiceBuffActive;
        DomainEvents.Raise(new LuckyDiceBuffsChangedEvent { UserBuffs = _userBuffsActive });
    }

#endif
    /// <summary>
    /// Start the lucky dice game with retry.
    /// </summary>
    public void StartLuckyDiceGameWithFees(string bossKey, Action<Response<PvEMutateGameResponse>> callback)
    {
        DownloadLuckyDiceGameWithFees(bossKey, callback);
    }

#if !DICE_PROD
    [CommandHandler(Name = "reset_luckydicegame", Description = "Reset the lucky dice game.")]
    public void ResetLuckyDiceGame()
    {
        NetworkRequest request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>()
            .LuckyDiceReset(response =>
            {
                if (response.Error == null && response.Data != null)
                {
                    foreach (var boss in response.Data.BossChallenges)
                    {
                        if (boss.BossKey == BossChallengeKey)
                        {
                            _luckyDiceChallengeDto = boss;
                        }

                        _luckyDice[boss.BossKey] = boss;

                        DomainEvents.Raise(new DomainEntityReceivedEvent<BossChallengeDto> { Entity = boss });
                    }
                    if (_luckyDiceChallengeDto != null)
                    {
                        UpdateLuckyDiceBuffActive();
                        UpdateNextChallengeAvailable();
                    }

                    RaisePropertyChanged("LuckyDiceInfo");
                    RaisePropertyChanged("LuckyDiceChallengeDto");
                    LoadGame();
                }
                else
                {
                    DomainEvents.Raise(new AlertEvent
                    {
                        Title = LocalizationManager.GetString("GenericErrorMessage", "Error", "Shown as the title of a popup where an Error occurs."),
                        Message = LocalizationManager.GetString("DMSSaveProgressErrorMessage", "There was a problem on our servers while saving your progress. Please try again soon.",
                                        "This message is shown when there is a server error while the user is attempting to save his progress on an expired DMS challenge"),
                    });
                }
            }, BossChallengeKey);

        NetworkService.QueueNetworkRequest(request);
    }
#endif
    #endregion
}
