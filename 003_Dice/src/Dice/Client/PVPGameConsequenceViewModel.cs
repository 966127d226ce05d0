/*
 * Shows the end-of-game screen for a player-versus-player dice game and keeps its bindable
 * properties current. Domain event handlers are registered in Awake, and Start switches the object
 * off. A game-over event (or its tutorial variant) later stores the game in _game and calls
 * HandlerGameOver. That method filters out games it should not show, applies rewards, fetches
 * head-to-head stats, turns the object back on and loads portraits. Reward, level, badge and
 * opponent properties are derived from _game on each read. When the recurring challenges feature
 * is on, two flags mirror a shared gift manager, and that manager's rematch notice closes the
 * screen.
 */
using UnityEngine;
using TorneVik.Dice.Common;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.UI;
using System;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.Networking;
using TorneVik.Client.Services;
using TorneVik.Common;


namespace Dice.Client
{
    public class PVPGameConsequenceViewModel : PVPGameCompletedViewModel
    {

        /// <summary>
        /// Set in the Unity inspector. It selects the tutorial game-over event instead of the
        /// regular one, locks navigation, blocks dismissal on enable, and skips rewards, stats and
        /// opponent images.
        /// </summary>
        [SerializeField]
        protected bool _isTutorialConsequence;

        /// <summary>
        /// Backing fields for the recurring challenge gift flags. They are copied from the gift
        /// manager by the handler added in Start, not computed here.
        /// </summary>
        private bool _rcGiftCompleteShowed = false;
        private bool _rcGiftCompleteShowing = false;

        public PVPGameConsequenceViewModel() : base()
        {

        }

        /// <summary>
        /// Handlers are registered here rather than in Start because Start turns the object off,
        /// and the game-over handler is what turns it back on.
        /// </summary>
        protected void Awake()
        {
            if (_isTutorialConsequence)
            {
                // Publishes this instance as TutorialEOGO on the Views service.
                CommonServiceFactory.GetService<Views>().TutorialEOGO = this;
                DomainEvents.RegisterDomainEventHandler<TutorialGameOverEvent>((evt) => {
                _game = evt.Game;
                HandlerGameOver();
                });
            }
            else
            {
                DomainEvents.RegisterDomainEventHandler<GameOverEvent>((evt) =>
                {
                    _game = evt.Game;
                    HandlerGameOver();
                });
            }
            // A layout change closes the screen only while it is visible; a hidden instance
            // ignores it.
            DomainEvents.RegisterDomainEventHandler<ScreenLayoutChangedEvent>((evt) =>
            {
                if (isActiveAndEnabled)
                {
                    Dismiss();
                }
            });
            // This back handler does not check CanDismiss. During the tutorial it ends the
            // tutorial, which re-allows dismissal first; otherwise it dismisses. The base class
            // registers a second back handler in Start, and that one is gated by CanDismiss.
            DomainEvents.RegisterDomainEventHandler<HardwareBackEvent>((evt) =>
            {
                if (isActiveAndEnabled)
                {
                    if (NewUserExperienceManager.IsTutorial)
                    {
                        TutorialEnd();
                    }
                    else
                    {
                        Dismiss();
                    }
                }
            });
        }

      protected override void Start()
      {
        base.Start();

        // The gift manager is subscribed only when the feature flag is on and the service is
        // registered, so otherwise the two flags keep their defaults.
        if (Singleton<FeatureService>.Instance.HasFeature("RecurringChallenges") && CommonServiceFactory.ServiceExists<RecurringChallengeGiftCompleteManager>())
        {

          RecurringChallengeGiftCompleteManager recurringChallengeGiftCompleteManager = CommonServiceFactory.GetService<RecurringChallengeGiftCompleteManager>();
          recurringChallengeGiftCompleteManager.OnPropertyChanged += (propertyName) =>
          {
             if (propertyName == "RcGiftCompleteShowed")
             {
               RcGiftCompleteShowed = recurringChallengeGiftCompleteManager.RcGiftCompleteShowed;
               RaisePropertyChanged("RcGiftCompleteShowed", RcGiftCompleteShowed);
             }

             // The showing flag is the OR of RcGiftCompleteShowing and
             // MisteryDiceRevealAnimationShowing on the manager. It stays true while either is set
             // and is recomputed when either changes.
             if (propertyName == "RcGiftCompleteShowing" || propertyName == "MisteryDiceRevealAnimationShowing") 
             { 
               RcGiftCompleteShowing = recurringChallengeGiftCompleteManager.RcGiftCompleteShowing || recurringChallengeGiftCompleteManager.MisteryDiceRevealAnimationShowing;
               RaisePropertyChanged("RcGiftCompleteShowing", RcGiftCompleteShowing);
             }

             // A rematch started from the gift panel backs this screen out through Close.
             if (propertyName == "RcGiftCompleteRematch")
             {
               Close();
             }

          };
        }

        // Re-raised on version changes so the binding rereads the presence string and the name
        // together.
        RegisterVersionChangeHandler((evt) =>
        {
          RaisePropertyChanged("OpponentNameWithPresence", OpponentNameWithPresence);
        });

        // turn off to prevent blips
        gameObject.SetActive(false);

      }

        /// <summary>
        /// Runs for every game-over event it receives, including while the screen is already
        /// visible.
        /// </summary>
        public override void HandlerGameOver()
        {
            if (_isTutorialConsequence)
            {
                IsNavigationLocked = true;
            }

            // Exits without showing anything in three cases: the tutorial is running but this is
            // the regular screen; the game is a tournament or fast play game; or the current root
            // view is not a game board. By then only the tutorial navigation lock has been
            // applied.
            if ( ( NewUserExperienceManager.IsTutorial && !_isTutorialConsequence ) ||
                 ( _game.IsTournament || _game.IsFastPlay ) ||
                 ( !(CommonServiceFactory.GetService<RootViewStack>().Current is BaseGameBoardViewModel) ) )
            {
                return;
            }

            // A scratcher toast is queued only when the computed amount is positive; zero queues
            // nothing.
            if (_game != null && _game.ComputeScratchersRewardAmount() > 0) {
                ToasterManager toaster = CommonServiceFactory.GetService<ToasterManager>();
                toaster.Enqueue(new ScratcherToast(_game.ComputeScratchersRewardAmount()));
            }

            // An inactive object means the screen is not on display yet. The transition, rewards,
            // stats and viewed marking therefore run once per display. Ranked games skip all of
            // this but are still turned on below.
            if (!gameObject.activeSelf && !_game.IsRanked)
            {
                // transition into the screen on first display
                Transition();

                if (!_isTutorialConsequence)
                {
                    ApplyRewards();

                    // get opp stats
                    long[] players = new long[] { _game.DevicePlayer.UserId, _game.OpponentPlayer.UserId };

                    // Requests stats for both players. The callback fills _pvpStatsData and
                    // re-raises the four champion properties, which read false, 0 or bronze until
                    // it runs.
                    CommonServiceFactory.GetService<StatsManager>().FetchPvPStats(players, true, (pvpStatsGetResponse) =>
                    {
                      _pvpStatsData = pvpStatsGetResponse;
                      RaisePropertyChanged("PlayerDefendingChamp", PlayerDefendingChamp);
                      RaisePropertyChanged("OpponentDefendingChamp", OpponentDefendingChamp);
                      RaisePropertyChanged("DefendingChampTexture", DefendingChampTexture);
                      RaisePropertyChanged("PlayerDefendingChampStreak", PlayerDefendingChampStreak);
                    });

                    // the user has now seen the game over
                    CommonServiceFactory.GetService<GamesManager>().ViewedGameEnd(_game.GameId);
                }
            }

            // Passes _pvpStatsData as it stands now, which may still be null if the stats callback
            // above has not run yet.
            if (Singleton<FeatureService>.Instance.HasFeature("RecurringChallenges"))
            {
              CommonServiceFactory.GetService<RecurringChallengeGiftCompleteManager>().HandlerGameOver(_game, _pvpStatsData);
            }

            // turn on ui
            gameObject.SetActive(true);

            // A null name is passed instead of listing each derived property that reads _game.
            RaisePropertyChanged(null, null);

            LoadImages();

            // Hides the game through GamesManager right after its result has been shown.
            HideGame();
        }

        /// <summary>
        /// Does nothing without a game and passes no completion callback.
        /// </summary>
        public void HideGame()
        {
            if (_game == null) { return; }
            CommonServiceFactory.GetService<GamesManager>().HideGame(_game.GameId, null);
        }

        /// <summary>
        /// The base call sets the device player's picture and frame. The opponent's picture and
        /// frame are loaded only outside the tutorial. Each starts from a default and is replaced
        /// when its load calls back.
        /// </summary>
        protected override void LoadImages()
        {
            base.LoadImages();

            if (!_isTutorialConsequence)
            {
                OpponentProfilePicture = CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(_game.OpponentPlayer.UserId);
                StartCoroutine(LoadPlayerProfilePicture(_game.OpponentPlayer, (texture) =>
                {
                    OpponentProfilePicture = texture;
                }));

                OpponentVanityFrame = CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
                CommonServiceFactory.GetService<VanityItemManager>().LoadVanityFrameSprite(_game.OpponentPlayer.EquippedVanityItems, (texture) =>
                {
                    OpponentVanityFrame = texture;
                });
            }
        }

        /// <summary>
        /// In the tutorial, base OnEnable is skipped, so CanDismiss is forced to false instead of
        /// set to true.
        /// </summary>
        protected override void OnEnable()
        {
            // if this is the gameover for a tutorial game
            // - don't allow flipping it off until the user clicks to do so
            if (_isTutorialConsequence)
            {
                CanDismiss = false;
                RaisePropertyChanged(null, null);
            }
            else
            {
                base.OnEnable();
                if (_game != null) {
                    // Unity's integer Random.Range excludes its upper bound. A win therefore picks
                    // GameOverWinSFX1 or GameOverWinSFX2, and any other outcome picks
                    // GameOverLoseSFX1 through GameOverLoseSFX4.
                    if (_game.DevicePlayer.UserId == _game.WinningPlayerId) {
                        base.RaiseTrigger("GameOverWinSFX" + UnityEngine.Random.Range(1, 3));
                    } else {
                        base.RaiseTrigger("GameOverLoseSFX" + UnityEngine.Random.Range(1, 5));
                    }
                }
            }
        }

        /// <summary>
        /// CanDismiss is first raised to true; Dismiss then transitions out and sets it back to
        /// false. The current root view is then popped. A user who is not logged in is sent to the
        /// login scene, where the login view is shown.
        /// </summary>
        public void TutorialEnd()
        {
          CanDismiss = true;

            Dismiss();

            RootViewStack vs = CommonServiceFactory.GetService<RootViewStack>();

            vs.Pop();

            if (!CommonServiceFactory.GetService<UserService>().IsLoggedIn)
            {
                CommonServiceFactory.GetService<SceneLoader>().LoadSceneForViewModel<LoginViewModel>((vm)=>{
              LoginViewModel.Show(null, null, true);
            });
                
            }
        }

        void Close()
        {
            // always backs out of screen
            TransitionOut();
        }

        /// <summary>
        /// Extends the base transition: local games are also written back to GamesManager's cached
        /// local game.
        /// </summary>
        public override void TransitionOut(bool reverseEdge = false)
        {
            base.TransitionOut(reverseEdge);

            if (_game != null && _game.IsLocalGame())
            {
                CommonServiceFactory.GetService<GamesManager>().UpdateCachedLocalGame(_game, false, true);
            }
        }

      #region GameOverScreenVM convenience methods

        /// <summary>
        /// True when the device player reached the reward threshold with a multiplier above 1, or
        /// won with a positive winning bonus. For example, score 120 with threshold 100 and
        /// multiplier 2 gives true. A win with score 80, threshold 100 and bonus 0 gives false.
        /// </summary>
        public bool ShowBonusDiamondsBanner
        {
            get
            {
                return ( _game != null 
                         && _game.EndGameReward != null 
                         && _game.DevicePlayer != null 
                         && ( 
                           ( _game.DevicePlayer.Score >= _game.EndGameReward.Threshold && _game.EndGameReward.Multiplier > 1 ) 
                           || ( _game.WinningPlayerId == _game.DevicePlayer.UserId && _game.EndGameReward.WinningBonus > 0 ) 
                         )
                       );
            }
        }

        // convenience methods for the layout
        public bool DevicePlayerWonDiamonds
        {
            // Reads only the diamond reward amount; it does not check who won.
            get
            {
                return ( _game != null
                         && _game.EndGameReward != null
                         && _game.EndGameReward.EndGameReward > 0);
            }
        }

        public bool DevicePlayerWonScratchers
        {
            get
            {
                return ( ScratchersRewardAmount > 0 );
            }
        }

        // determined by DevicePlayerWonDiamonds or DevicePlayerWonScratchers
        public bool DevicePlayerWonRewards
        {
            get
            {
                return ( DevicePlayerWonDiamonds || DevicePlayerWonScratchers );
            }
        }

        // number of diamonds won or 0
        public int DevicePlayerRewardAmount
        {
            get
            {
                return ( _game != null
                         && _game.EndGameReward != null ? _game.EndGameReward.EndGameReward : 0 );
            }
        }

        // badge for the given player's level
        public Sprite DevicePlayerBadge
        {
            get
            {
                return CommonServiceFactory.GetService<StaticImages>().LevelBadgeImageSprite(DevicePlayerLevelInt);
            }
        }

        /// <summary>
        /// Read from AwardsManager rather than from _game, unlike OpponentLevelInt.
        /// </summary>
        public int DevicePlayerLevelInt
        {
            get
            {
                return CommonServiceFactory.GetService<AwardsManager>().Level;
            }
        }

        // string value for level text
        public string DevicePlayerLevel
        {
            get
            {
                // The n0 format adds group separators and no decimals; under an English culture,
                // 12345 becomes 12,345.
                return DevicePlayerLevelInt.ToString("n0");
            }
        }

        // badge for the given player
        public Color DevicePlayerBadgeColor
        {
            get
            {
                return CommonServiceFactory.GetService<StaticImages>().GetBadgeTitleColorForLevel(DevicePlayerLevelInt);
            }
        }

        public int ScratchersRewardAmount
        {
            get
            {
                return (_game == null ? 0 : _game.ComputeScratchersRewardAmount());
            }
        }

        // convenience methods for the layout
        public string OpponentName
        {
            get
            {
                // Both name properties return null without a game and otherwise pass the text
                // through SwapSearchingText.
                return ( _game == null ? null : LocalizationManager.SwapSearchingText(_game.OpponentPlayer.Name) );
            }
        }

        public string OpponentNameWithPresence
        {
            get
            {
                return ( _game == null ? null : LocalizationManager.SwapSearchingText(_game.OpponentPlayer.GetPresenceString() + _game.OpponentPlayer.Name) );
            }
        }

        public virtual int TotalOpponentScore
        {
            get { return _game != null ? _game.OpponentPlayer.Score : 0 ; }
        }

        // badge for the given player
        public Sprite OpponentPlayerBadge
        {
            get
            {
                return CommonServiceFactory.GetService<StaticImages>().LevelBadgeImageSprite(OpponentLevelInt);
            }
        }

        public int OpponentLevelInt
        {
            get
            {
                return ( _game == null || _game.OpponentPlayer == null ? 0 : _game.OpponentPlayer.Level );
            }
        }

        // string value for level text
        public string OpponentLevel
        {
            get
            {
                return OpponentLevelInt.ToString("n0");
            }
        }

        // badge for the given player
        public Color OpponentBadgeColor
        {
            get
            {
                return CommonServiceFactory.GetService<StaticImages>().GetBadgeTitleColorForLevel(OpponentLevelInt);
            }
        }

        /// <summary>
        /// Diamonds count for the opponent only when the reward commodity key is DiamondDice and
        /// the amount computed for the opponent's id is positive.
        /// </summary>
        public bool OpponentWonDiamonds
        {
            get
            {
                return ( _game != null
                         && _game.EndGameReward != null
                         && _game.EndGameReward.CommodityKey == "DiamondDice" 
                         && OpponentRewardAmount > 0);
            }
        }

        public bool OpponentWonRewards
        {
            get
            {
                return ( OpponentWonDiamonds || OpponentWonScratchers );
            }
        }

        public int OpponentRewardAmount
        {
            get
            {
                return ( _game == null || _game.OpponentPlayer == null ? 0 : _game.ComputeRewardAmount(_game.OpponentPlayer.UserId) );
            }
        }

        /// <summary>
        /// True only when the device player won the game and the game's scratcher amount is
        /// positive.
        /// </summary>
        public bool OpponentWonScratchers
        {
            get
            {
                return ( DevicePlayerWonGame && ScratchersRewardAmount > 0 );
            }
        }

        /// <summary>
        /// Reads true whenever the recurring challenges feature is off, regardless of the stored
        /// field; the setter still stores the value.
        /// </summary>
        public bool RcGiftCompleteShowed
      {
        get
        {
          return Singleton<FeatureService>.Instance.HasFeature("RecurringChallenges") ? _rcGiftCompleteShowed : true;
        }
        set 
        {
          _rcGiftCompleteShowed = value;
        }
      }

      public bool RcGiftCompleteShowing
      {
        get
        {
          return _rcGiftCompleteShowing;
        }
        set 
        {
          _rcGiftCompleteShowing = value;
        }
      }
        #endregion

    }
}
