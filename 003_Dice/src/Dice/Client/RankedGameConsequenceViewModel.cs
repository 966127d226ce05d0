/*
 * Drives the end-of-game overlay for ranked games. The overlay hides itself at start and waits for
 * a GameOverEvent about a ranked game; it then stores the game, transitions in, reports the ending
 * as viewed, builds the rank sprites and queues a scratcher toast. While visible it rebuilds those
 * sprites when RankedPlayManager reports "SeasonsUpdated", and the hardware back button dismisses
 * it. Rematch either starts a local game against the AI or asks the server for a buddy game,
 * downloads it and opens the gameboard. The reward properties show each side's ante cost while the
 * game awaits an opponent, or the winner's first win reward once it is over.
 */
using UnityEngine;
using UnityEngine.UI;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.UI;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.Networking;

namespace Dice.Client
{
    /// <summary>
    /// Ranked variant of the consequence overlay; _game, Transition, TransitionOut, Dismiss and the
    /// won, lost and tied flags are not declared here and come from GameConsequenceViewModel.
    /// </summary>
    public class RankedGameConsequenceViewModel : GameConsequenceViewModel
    {
        private RankedPlayManager _rankedPlayManager;
        /// <summary>
        /// Cached by Initialize so the sprite getters are plain reads; they stay null until the
        /// first ranked game over has been shown.
        /// </summary>
        private Sprite _playerRank, _opponentRank, _nextRank;

        protected override void Start()
        {
            base.Start();

            // Only reacts while the overlay is hidden, so a second game-over event that arrives
            // while one result is on screen is ignored, and so is any unranked game.
            DomainEvents.RegisterDomainEventHandler<GameOverEvent>((GameOverEvent evt) =>
            {
                if (!gameObject.activeSelf && evt.Game.IsRanked)
                {
                    _game = evt.Game;
                    // _game must be assigned before Initialize, which reads the opponent's rank
                    // from it.
                    Transition();

                    CommonServiceFactory.GetService<GamesManager>().ViewedGameEnd(_game.GameId);

                    Initialize();

                    // Toast for the scratchers
                    if (_game != null && ScratchersRewardAmount > 0)
                    {
                        // The amount is recomputed from the game on each read, and a toast is
                        // queued only when it is above zero.
                        CommonServiceFactory.GetService<ToasterManager>().Enqueue(new ScratcherToast(ScratchersRewardAmount));
                    }
                }
            });

            // The overlay starts hidden; the GameOverEvent handler above depends on this inactive
            // state to decide when to show itself.
            gameObject.SetActive(false);

            _rankedPlayManager = CommonServiceFactory.GetService<RankedPlayManager>();
            // Season refreshes reach this view through this subscription, and the handler filters
            // them by property name.
            _rankedPlayManager.OnPropertyChanged += HandleRankedPlayManagerPropertyChange;

            DomainEvents.RegisterDomainEventHandler<HardwareBackEvent>((evt) =>
            {
                // Back presses are handled only while this overlay is showing, so other screens
                // keep the button when it is hidden.
                if (isActiveAndEnabled)
                {
                    Dismiss();
                }
            });
        }

        private void HandleRankedPlayManagerPropertyChange(string propertyName)
        {
            // Updates that arrive while hidden are dropped; Initialize runs anyway the next time a
            // ranked game ends.
            if (isActiveAndEnabled)
            {
                if (propertyName == "SeasonsUpdated")
                {
                    Initialize();
                }
            }
        }

        private void Initialize()
        {
            // This might have lost its reference
            if (_rankedPlayManager == null)
            {
                _rankedPlayManager = CommonServiceFactory.GetService<RankedPlayManager>();
            }

            // Setup ranks for both players
            if (_rankedPlayManager.ActiveSeason != null)
                _playerRank = _rankedPlayManager.GetRankImage(_rankedPlayManager.ActiveSeason.Player.Rank.Wins, _rankedPlayManager.ActiveSeason.Player.Rank.MasterWinStreak);
            else
                _playerRank = _rankedPlayManager.GetRankImage(0, 0);
            // The next-rank image comes straight from the manager whether or not an active season
            // exists.
            _nextRank = _rankedPlayManager.GetNextRankImage();

            // Without an opponent or opponent rank data, the opponent gets the same zero-win image
            // the player gets when no season is active.
            if (_game.OpponentPlayer != null && _game.OpponentPlayer.RankedPlayRank != null)
                _opponentRank = _rankedPlayManager.GetRankImage(_game.OpponentPlayer.RankedPlayRank.Wins,_game.OpponentPlayer.RankedPlayRank.MasterWinStreak);
            else
                _opponentRank = _rankedPlayManager.GetRankImage(0, 0);

            // A null name is raised once all three sprites are rebuilt, as the refresh for every
            // bound property.
            RaisePropertyChanged(null, null);
        }

        /// <summary>
        /// True only while the buddy-game request is in flight; the network callback clears it
        /// whatever the outcome.
        /// </summary>
        public bool IsRequestingRematch { get; set; }

        public void Rematch()
        {
            // Start a ranked play game against the AI player
            if (_game.Player2.UserId == -1)
            {
                // A Player2 user id of -1 marks the AI opponent; no network request is made, and
                // the early return leaves IsRequestingRematch untouched.
                var gameboardsLoader = CommonServiceFactory.GetService<GameboardsLoader>();
                gameboardsLoader.GetPVPGameboardViewModel((gameboardView) =>
                    {
                        gameboardView.PrepareLocalGame(false);
                        TransitionOut(false);
                    });
                return;
            }

            IsRequestingRematch = true;

            RaisePropertyChanged("IsRequestingRematch", IsRequestingRematch);

            // Requests a new buddy game against the same opponent, tagged as started from the
            // post-game screen.
            var apiCall = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().CreatePvpBuddyGame(_game.OpponentPlayer.UserId, StartContext.POST_GAME_SCREEN, false, 
                (newGameResponse) => 
                {
                    IsRequestingRematch = false;
                    RaisePropertyChanged("IsRequestingRematch", IsRequestingRematch);

                    // On an error no game is opened; the player sees a localized "game not found"
                    // alert instead.
                    if (newGameResponse.Error != null)
                    {
                        Debug.LogWarning("Error creating game from API: " + newGameResponse.Error);
                        DomainEvents.Raise(new AlertEvent
                            {
                                Title = LocalizationManager.GetString("GameNotFoundErrorTitle", "Game Not Found", "Shown when a game has failed to be created when requesting a random game"),
                                Message = LocalizationManager.GetString("GameNotFoundErrorMessage", "We could not find a game at this time. Please try again in a moment.", "Shown when a game has failed to be created when requesting a random game")
                            });
                    } 
                    else
                    {
                        if (newGameResponse.Data != null)
                        {
                            // The response only supplies the new game's id, so the full game is
                            // downloaded before any gameboard opens.
                            CommonServiceFactory.GetService<GamesManager>().DownloadGame(newGameResponse.Data.Game.GameId, (error, game) =>
                                {
                                    // A download error and a null game are handled the same way,
                                    // with an open-game error alert.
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
                                        var gameboardsLoader = CommonServiceFactory.GetService<GameboardsLoader>();
                                        gameboardsLoader.GetPVPGameboardViewModel((gameboardView) =>
                                            {
                                                gameboardView.Game = game;
                                                // The overlay leaves only after the gameboard has
                                                // its game, so the screen is never left empty.
                                                TransitionOut(false);
                                            });
                                    }
                                });
                        }
                        else
                        {
                            // A response with neither error nor data only logs; no alert is shown
                            // and the rematch flag has already been cleared.
                            Debug.LogError("Got response with null data");
                        }
                    }
                });

            // The request is only queued here; the callback above runs later, when the response
            // arrives.
            NetworkService.QueueNetworkRequest(apiCall);
        }

        public int ScratchersRewardAmount
        {
            get { return _game.ComputeScratchersRewardAmount(); }
        }

        public void EnterDiceDuels()
        {
            var sceneLoader = CommonServiceFactory.GetService<SceneLoader>();

            // The menu scene loads asynchronously; the overlay transitions out and pushes the menu
            // only once the menu's view model is ready.
            sceneLoader.LoadSceneForViewModel<DiceDuelsMenuViewModel>((duelMenu) =>
            {
                TransitionOut(false);
                CommonServiceFactory.GetService<RootViewStack>().Push(duelMenu, false, true);
            });
        }

        public Sprite PlayerRank
        {
            get { return _playerRank; }
        }

        public Sprite OpponentRank
        {
            get { return _opponentRank; }
        }

        public Sprite NextRank
        {
            get { return _nextRank; }
        }

        public string RankProgress
        {
            // Shows wins in the current rank over wins needed, e.g. 3 of 5 gives "3/5"; empty when
            // no manager is held.
            get { return _rankedPlayManager != null ? _rankedPlayManager.WinsThisRank() + "/" + _rankedPlayManager.WinsToProgress() : string.Empty; }
        }

        public float RankProgressPercentage
        {
            // Reports the manager's GamesToNextRank as the bar value, and the setter discards any
            // value written to it.
            get { return _rankedPlayManager != null ? _rankedPlayManager.GamesToNextRank : 0; }
            set { }
        }

        public string WinRewardLeftSide
        {
            get
            {
                CommodityAndQuantityModel playerReward;

                // Two cases show a value: while the game awaits an opponent, the device player's
                // ante cost; after the game, the device player's first win reward if they won.
                // Player1 reads from PlayerCreatedRankedPlayAnteRewards and anyone else from
                // Player2RankedPlayAnteRewards.
                if (_game != null && _game.Status == GameStatus.RANKED_PLAY_AWAITING_OPPONENT && _game.PlayerCreatedRankedPlayAnteRewards != null)
                {
                    playerReward = (_game.DevicePlayer.UserId == _game.Player1.UserId)
                        ? _game.PlayerCreatedRankedPlayAnteRewards.AnteCost
                        : _game.Player2RankedPlayAnteRewards.AnteCost;
                }
                else if (_game != null && 
                         _game.WinningPlayerId != null && 
                         _game.WinningPlayerId == _game.DevicePlayer.UserId && 
                         _game.PlayerCreatedRankedPlayAnteRewards != null)
                {
                    playerReward = (_game.WinningPlayerId == _game.Player1.UserId)
                        ? _game.PlayerCreatedRankedPlayAnteRewards.WinRewards[0]
                        : _game.Player2RankedPlayAnteRewards.WinRewards[0];
                }
                else
                {
                    // Losses, ties, games without a winner and games without ante rewards all show
                    // nothing.
                    return string.Empty;
                }

                // Fills the "+ ~~" style template with the reward quantity and the commodity's
                // sprite tag.
                return StringExtensions.LeanFormat(LocalizationManager.GetString("RankedEndOfGameOverlayWinnerPrize", "+ ~~", "Prize shown on the Ranked End of Game Overlay"),
                                                   playerReward.Quantity,
                                                   CommodityStringHelper.GetSprite(playerReward.CommodityKey));
            }
        }

        public string WinRewardRightSide
        {
            get
            {
                CommodityAndQuantityModel opponentReward;
                // Mirrors the left side for the opponent, and also requires an opponent player
                // before either case applies.
                if (_game != null && _game.Status == GameStatus.RANKED_PLAY_AWAITING_OPPONENT && _game.OpponentPlayer != null && _game.PlayerCreatedRankedPlayAnteRewards != null)
                {
                    opponentReward = (_game.OpponentPlayer.UserId == _game.Player1.UserId) 
                        ? _game.PlayerCreatedRankedPlayAnteRewards.AnteCost 
                        : _game.Player2RankedPlayAnteRewards.AnteCost;
                }
                else if ( _game != null &&
                           _game.WinningPlayerId != null &&  
                           _game.OpponentPlayer != null &&
                           _game.WinningPlayerId == _game.OpponentPlayer.UserId &&
                           _game.PlayerCreatedRankedPlayAnteRewards != null)
                {
                    opponentReward = (_game.WinningPlayerId == _game.Player1.UserId)
                        ? _game.PlayerCreatedRankedPlayAnteRewards.WinRewards[0]
                        : _game.Player2RankedPlayAnteRewards.WinRewards[0];
                }
                else
                {
                    return string.Empty;
                }

                return StringExtensions.LeanFormat(LocalizationManager.GetString("RankedEndOfGameOverlayWinnerPrize", "+ ~~", "Prize shown on the Ranked End of Game Overlay"), opponentReward.Quantity, CommodityStringHelper.GetSprite(opponentReward.CommodityKey));
            }
        }

        public bool DevicePlayerWonOrTied
        {
            // A tie counts as both won and lost, so views bound to either flag show in a tied
            // game.
            get { return DevicePlayerWonGame || IsTiedGame; }
        }

        public bool DevicePlayerLostOrTied
        {
            get { return DevicePlayerLostGame || IsTiedGame; }
        }
    }
}
