/*
 * Keeps the client's copy of ranked season data and the player's place in it. Awake registers the
 * object as a service. Start hooks GamesManager's Games changes and, once authentication and
 * config are ready, forces the first season download. FetchSeasons rebuilds the season list, picks
 * ActiveSeason by approximate server time and checks for a tier rise, while UpdateSeasons limits
 * non-forced refreshes to one per hour and never starts a second request while one is in flight.
 * OnTurnPosted and CreateRankedGame change the cached ActiveSeason locally, and the tier helpers
 * turn wins and win streak into tier and level indices for images and progress. Per-game
 * coroutines refresh game summaries when a ranked turn timer should have run out.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using Dice.Client;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.Networking;
using Dice.Client.Modules.UI;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;
using Object = UnityEngine.Object;

#endregion

    [RegisteredSingleton]
    public class RankedPlayManager : PropertyNotifyingMonoBehaviour
    {
        #region Variables

        /// <summary>
        /// Minimum age, in hours, of the last successful season download before a non-forced
        /// UpdateSeasons call fetches again.
        /// </summary>
        private const int HoursToRefresh = 1;

        private ConfigManager _configManager;
        private GamesManager _gamesManager;
        /// <summary>
        /// Set while a create-game request is in flight, so repeated confirm taps send only one
        /// request; cleared when the response arrives.
        /// </summary>
        private bool _isStartingGame;
        private RankedPlaySeasonModel _activeSeason;
        private int _currentActiveRankedGames;
        /// <summary>
        /// True from the moment a season request is queued until its response callback runs;
        /// UpdateSeasons returns early while it is set.
        /// </summary>
        private bool _isUpdating;
        /// <summary>
        /// Set after the first season response of any outcome, including errors, and never cleared
        /// afterwards.
        /// </summary>
        private bool _hasFinishedDownloadingSeasons = false;
        private bool _queuedTierUp;

        /// <summary>
        /// Running expire-check coroutine for each game id, so that a new schedule for the same
        /// game stops the old one first.
        /// </summary>
        private Dictionary<string, Coroutine> _gameExpireChecks = new Dictionary<string, Coroutine>();
        /// <summary>
        /// Approximate server time of the last successful season download; it stays null until
        /// then, which lets any UpdateSeasons call fetch.
        /// </summary>
        private DateTime? _lastUpdate;
        /// <summary>
        /// Lets the Games change handler schedule an expire check for only the first ranked
        /// your-turn game it sees, and only once in this object's lifetime.
        /// </summary>
        private bool _firstTimeExpireCheckRun = false;

        private List<RankedPlaySeasonModel> _seasons = new List<RankedPlaySeasonModel>();

        #endregion

        #region Properties

        public RankedPlaySeasonModel ActiveSeason
        {
            get { return _activeSeason; }
        }

        /// <summary>
        /// Count of ranked games that are not over, recomputed each time GamesManager reports a
        /// Games change.
        /// </summary>
        public int CurrentActiveRankedGames
        {
            get { return _currentActiveRankedGames; }
        }

        public bool IsUpdating
        {
            get { return _isUpdating; }
        }

        private bool RankedPlayEnabled
        {
            get { return _configManager.RankedPlayEnabled; }
        }

        public bool HasFinishedDownloadingSeasons
        {
            get { return _hasFinishedDownloadingSeasons; }
        }

        public bool QueuedTierUp
        {
            get { return _queuedTierUp; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Registers the service and subscribes to received games in Awake, ahead of Start's waits;
        /// each received ranked game still in play gets an expire check.
        /// </summary>
        private void Awake()
        {
            CommonServiceFactory.Register(this);
            DomainEvents.RegisterDomainEventHandler<DomainEntityReceivedEvent<Game>>(evt =>
                {
                    if (evt.Entity.IsRanked && !evt.Entity.IsGameOver)
                    {
                        ScheduleGameExpireCheck(evt.Entity);
                    }
                }
            );
        }

        /// <summary>
        /// Runs as a coroutine. It wires the Games listener first, then waits frame by frame until
        /// authentication is ready and config settings exist, and only then makes the first forced
        /// season download.
        /// </summary>
        private IEnumerator Start()
        {
            _configManager = CommonServiceFactory.GetService<ConfigManager>();
            _gamesManager = CommonServiceFactory.GetService<GamesManager>();
            _gamesManager.OnPropertyChanged += propertyName =>
                {
                    if (propertyName == "Games")
                    {
                        // Recounted from zero on every Games change, so the count never carries
                        // over stale games.
                        int games = 0;
                        foreach (var item in _gamesManager.GameSummaries)
                        {
                            if (item.IsRanked && !item.IsGameOver)
                            {
                                if (!_firstTimeExpireCheckRun && item.Status == GameStatus.YourTurn)
                                {
                                    _firstTimeExpireCheckRun = true;
                                    ScheduleGameExpireCheck(item);
                                }
                                games++;
                            }
                        }
                        // Any pending completed ranked game forces a season re-download that
                        // bypasses the hourly limit; one match is enough, so the loop stops there.
                        foreach (var game in _gamesManager.PendingCompletedGames)
                        {
                            if (game.IsRanked)
                            {
                                UpdateSeasons(force: true);
                                break;
                            }
                        }
                        _currentActiveRankedGames = games;
                    }
                };

            yield return new WaitWhile(() =>
                !CommonServiceFactory.GetService<AuthenticationManager>().IsReadyToPlay ||
                !_configManager.HasSettings
            );

            UpdateSeasons(force: true);
        }

        /// <summary>
        /// Installs a season directly, skipping the network, and clears the updating flag so that a
        /// later UpdateSeasons call is not blocked.
        /// </summary>
        public void SetTestingData(RankedPlaySeasonModel season)
        {
            _activeSeason = season;
            _isUpdating = false;
        }

        /// <summary>
        /// A season counts as active only when approximate server time lies strictly between its
        /// start and end, so a time exactly on either bound is not active.
        /// </summary>
        private bool IsActiveSeason(RankedPlaySeasonModel season)
        {
            return season.Season.StartDate < NetworkService.ApproximateServerTime &&
                   season.Season.EndDate > NetworkService.ApproximateServerTime;
        }

        /// <summary>
        /// Yields the live list rather than exposing it, so callers can read the seasons but cannot
        /// add or remove any.
        /// </summary>
        public IEnumerable<RankedPlaySeasonModel> Seasons
        {
            get
            {
                foreach (var season in _seasons)
                {
                    yield return season;
                }
            }
        }

        /// <summary>
        /// Returns null when ranked play is disabled in config, or when no downloaded season has
        /// this SeasonKey.
        /// </summary>
        public RankedPlaySeasonModel GetSeasonBySeasonId(string seasonId)
        {
            if (RankedPlayEnabled)
            {
                foreach (var season in _seasons)
                {
                    if (season.Season.SeasonKey == seasonId)
                    {
                        return season;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Example: with the last success at 10:00, a non-forced call at 10:40 gives 0.67 hours,
        /// which is under HoursToRefresh, so nothing is fetched. A forced call skips only the time
        /// limit, never the in-flight check.
        /// </summary>
        public void UpdateSeasons(bool force)
        {
            if (IsUpdating)
            {
                return;
            }

            if (!force && _lastUpdate != null)
            {
                if ((NetworkService.ApproximateServerTime - _lastUpdate.Value).TotalHours < HoursToRefresh)
                {
                    return;
                }
            }

            FetchSeasons();
        }

        /// <summary>
        /// Does nothing when ranked play is disabled, and in that case does not even set the flags.
        /// </summary>
        private void FetchSeasons()
        {
            if (RankedPlayEnabled)
            {
                _isUpdating = true;
                var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetRankedSeasons(response =>
                    {
                        // Success path: the list is rebuilt from the response, and the last season
                        // in response order that is active by server time becomes ActiveSeason. If
                        // none is active, the previous ActiveSeason is kept.
                        if(response != null && response.Error == null && response.Data.ActiveSeasons != null)
                        {
                            _lastUpdate = NetworkService.ApproximateServerTime;

                            // Captured before the rebuild so that CheckDeviceUserTierUp can
                            // compare the rank before and after.
                            var oldSeason = ActiveSeason;

                            _seasons.Clear();

                            for (int i = 0; i < response.Data.ActiveSeasons.NullSafeCount(); i++)
                            {
                                if (IsActiveSeason(response.Data.ActiveSeasons[i]))
                                {
                                    _activeSeason = response.Data.ActiveSeasons[i];
                                }

                                _seasons.Add(response.Data.ActiveSeasons[i]);
                            }

                            CheckDeviceUserTierUp(oldSeason);

                            RaisePropertyChanged("SeasonsUpdated");
                        }
                        else if(response != null && response.Error != null)
                        {
                            Debug.LogWarning(response.Error);
                        }
                        // No seasons found
                        else if(response != null && response.Error == null && response.Data.ActiveSeasons.IsNullOrEmpty())
                        {
                            Debug.LogWarning("There are no seasons available right now");
                        }

                        // Both flags reset on every response outcome, including a null response,
                        // so a failed download still unblocks UpdateSeasons and marks downloading
                        // as finished.
                        _isUpdating = false;
                        _hasFinishedDownloadingSeasons = true;
                    });

                NetworkService.QueueNetworkRequest(request);
            }
        }

        /// <summary>
        /// Applies a finished ranked game to the cached ActiveSeason without a network call. A win
        /// adds one to wins and to the streak; any other result, including another player's win,
        /// resets the streak.
        /// </summary>
        public void OnTurnPosted(Game game)
        {
            if (game.IsRanked && game.IsGameOver)
            {
                var season = ActiveSeason;
                if (season != null && season.Player != null)
                {
                    var ranking = season.Player.Rank;

                    if (game.WinningPlayerId == CommonServiceFactory.GetService<UserService>().User.Id)
                    {
                        ranking.Wins += 1;
                        ranking.MasterWinStreak += 1;
                    }
                    else
                    {
                        ranking.MasterWinStreak = 0;
                    }

                    // Landing exactly on any level's win threshold resets the streak. Example:
                    // going from 9 to 10 wins, with a level at 10 wins, leaves a streak of 0 even
                    // after a win.
                    foreach (var tier in season.Season.Tiers)
                    {
                        foreach (var level in tier.Levels)
                        {
                            if (ranking.Wins == level.ThresholdRewards.Threshold.Wins)
                            {
                                ranking.MasterWinStreak = 0;
                            }
                        }
                    }

                    season.Player.Rank = ranking;
                    // Running average over NumGamesForTotalPoints earlier games: an average of 200
                    // over 4 games plus a score of 300 gives (800 + 300) / 5 = 220.
                    season.Player.AverageScore = ((season.Player.AverageScore * season.Player.NumGamesForTotalPoints) + game.DevicePlayer.Score) / (season.Player.NumGamesForTotalPoints + 1);
                    _activeSeason = season;
                }
            }
        }

        /// <summary>
        /// Schedules a summary refresh for when this game's turn timer runs out. Example: a last
        /// turn at 12:00, a 60-minute limit and a server time of 12:45 give 900 seconds.
        /// TurnTimeLimitMinutes must have a value whenever TimeLimitLastTurnDate does, or reading
        /// .Value throws InvalidOperationException.
        /// </summary>
        private void ScheduleGameExpireCheck(GameInfoDto game)
        {
            if (game.Status == GameStatus.OutOfTime)
            {
                return;
            }
            // Any earlier check for this game is stopped before the null-date return, so a game
            // without a last-turn date ends up with no running check.
            if (_gameExpireChecks.ContainsKey(game.GameId))
            {
                StopCoroutine(_gameExpireChecks[game.GameId]);
            }
            if (game.TimeLimitLastTurnDate == null)
            {
                return;
            }
            var timeRemaining = (float)(game.TimeLimitLastTurnDate.Value.AddMinutes(game.TurnTimeLimitMinutes.Value) - NetworkService.ApproximateServerTime).TotalSeconds;
            // A deadline that has already passed schedules nothing.
            if (timeRemaining > 0)
            {
                _gameExpireChecks[game.GameId] = StartCoroutine(CheckRankedGameExpired(game.GameId, timeRemaining));
            }
        }
        /// <summary>
        /// Same steps as the summary overload, but for a full Game and without the OutOfTime skip.
        /// </summary>
        private void ScheduleGameExpireCheck(Game game)
        {
            if (_gameExpireChecks.ContainsKey(game.GameId))
            {
                StopCoroutine(_gameExpireChecks[game.GameId]);
            }
            if (game.TimeLimitLastTurnDate == null)
            {
                return;
            }
            var timeRemaining = (float)(game.TimeLimitLastTurnDate.Value.AddMinutes(game.TurnTimeLimitMinutes.Value) - NetworkService.ApproximateServerTime).TotalSeconds;
            if (timeRemaining > 0)
            {
                _gameExpireChecks[game.GameId] = StartCoroutine(CheckRankedGameExpired(game.GameId, timeRemaining));
            }
        }

        /// <summary>
        /// Waits two seconds past the computed deadline so the refresh falls after the limit, then
        /// asks GamesManager to reload the game summaries.
        /// </summary>
        private IEnumerator CheckRankedGameExpired(string gameId, float timeRemaining)
        {
            yield return new WaitForSeconds(timeRemaining + 2f);

            _gamesManager.UpdateGameSummaries();

            yield break;
        }

        /// <summary>
        /// Only a rise in tier index queues a tier-up, shown in the rank-up dialog with the new tier's
        /// prize; level changes within a tier do not. Both seasons need player data.
        /// </summary>
        private void CheckDeviceUserTierUp(RankedPlaySeasonModel oldSeason)
        {
            var newSeason = ActiveSeason;

            if (oldSeason != null && oldSeason.Player != null && newSeason != null && newSeason.Player != null)
            {
                var oldTierAndLevel = GetTierAndLevel(oldSeason);
                var newTierAndLevel = GetTierAndLevel(newSeason);

                if (oldTierAndLevel[0] < newTierAndLevel[0])
                {
                    _queuedTierUp = true;
                    RaisePropertyChanged("QueuedTierUp");
                    DiceDuelsRankUpViewModel.ShowRankUpDialog(newSeason.Season.Tiers[newTierAndLevel[0]].TierThresholdReward.Rewards);
                }
            }
        }

        /// <summary>
        /// Returns {tier, level}. The tier is the highest-indexed tier whose wins and streak
        /// thresholds are both met, found by scanning all tiers, or 0 if none is met; the level is
        /// found the same way among that tier's levels. Example: tier thresholds of 0, 10 and 25
        /// wins with no streak needed, and 12 wins, give tier 1. Needs Player data.
        /// </summary>
        public int[] GetTierAndLevel(RankedPlaySeasonModel season)
        {
            var tier = 0;
            var level = 0;
            foreach (var seasonTier in season.Season.Tiers)
            {
                if (season.Player.Rank.Wins >= seasonTier.TierThresholdReward.Threshold.Wins &&
                    season.Player.Rank.MasterWinStreak >= seasonTier.TierThresholdReward.Threshold.WinStreak)
                {
                    tier = Array.IndexOf(season.Season.Tiers, seasonTier);
                }
            }

            foreach (var seasonLevel in season.Season.Tiers[tier].Levels)
            {
                if(season.Player.Rank.Wins >= seasonLevel.ThresholdRewards.Threshold.Wins && 
                    season.Player.Rank.MasterWinStreak >= seasonLevel.ThresholdRewards.Threshold.WinStreak)
                {
                    level = Array.IndexOf(season.Season.Tiers[tier].Levels, seasonLevel);
                }
            }

            var returnValue = new int[]
            {
                tier, level
            };

            return returnValue;
        }

        /// <summary>
        /// Returns {tier, level} of the first level, in tier then level order, whose wins or streak
        /// threshold is still unmet. Returns null when there is no active season, or when every
        /// level is met, which means the top rank.
        /// </summary>
        public int[] GetNextTierAndLevel()
        {
            var season = ActiveSeason;
            if (season == null)
            {
                return null;
            }
            foreach (var seasonTier in season.Season.Tiers)
            {
                foreach (var seasonLevel in seasonTier.Levels)
                {
                    if (season.Player.Rank.Wins < seasonLevel.ThresholdRewards.Threshold.Wins ||
                        season.Player.Rank.MasterWinStreak < seasonLevel.ThresholdRewards.Threshold.WinStreak)
                    {
                        var tier = Array.IndexOf(season.Season.Tiers, seasonTier);
                        var level = Array.IndexOf(seasonTier.Levels, seasonLevel);
                        var returnValue = new int[]
                        {
                            tier, level
                        };
                        return returnValue;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Flow: check the season and inventory, work out the ante, show the confirm dialog, and
        /// only on confirm send the create request. Returns silently when there is no active season
        /// or when Inventory is null.
        /// </summary>
        public void CreateRankedGame(StartContext startContext)
        {
            if(ActiveSeason == null)
            {
                return;
            }

            var inventoryService = CommonServiceFactory.GetService<InventoryService>();

            if(inventoryService.Inventory == null)
            {
                return;
            }

            var currentTier = GetCurrentTier();

            int anteCost = 0;
            string anteKey = null;

            // A free ante leaves the cost at 0 and the key null; otherwise the current tier's ante
            // must be covered. Example: needing 5 and having 2 makes the popup report 3 lacking,
            // and no game starts.
            if(!_activeSeason.Player.HasFreeAnte)
            {
                var commodityKey = GetCurrentTier().AnteCost.CommodityKey;
                var inventoryCount = inventoryService.Inventory.GetQuantity(commodityKey);
                var requiredCount = GetCurrentTier().AnteCost.Quantity;

                if (inventoryCount < requiredCount)
                {
                    InsufficientInventoryViewModel.Show(
                        quantityLacking: requiredCount - inventoryCount,
                        commodityKeyLacking: commodityKey,
                        actionText: LocalizationManager.GetString("StartDiceDuel", "start a Dice Duel game",
                            "Shown on the insufficient inventory popup when player doesn't have enough inventory to start a dice duel game"),
                        storefront: "BonusRollStore"
                    );

                    return;
                }
                else
                {
                    // All good

                    anteCost = currentTier.AnteCost.Quantity;
                    anteKey = currentTier.AnteCost.CommodityKey;
                }
            }

            // The ante values are captured at this point; the free-ante flag is read again when
            // the response arrives, to decide what to consume.
            ConfirmDiceDuelDialogViewModel.ShowConfirmDialog(ActiveSeason, () =>
            {
                // Guards against a second confirm while a request is still in flight.
                if (_isStartingGame)
                    return;

                // The busy indicator is raised before the request and marked Complete on both the
                // success and the error response.
                var op = new IndeterminateOperation
                {
                    Text = string.Empty,
                    CurrentStatus = IndeterminateOperation.Status.Underway
                };
                DomainEvents.Raise(new IndeterminateOperationChangedEvent(op));

                _isStartingGame = true;

                NetworkRequest request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>()
                    .CreateRankedPlayGame(_activeSeason.Season.SeasonKey, anteCost, anteKey, startContext,
                        response =>
                        {
                            _isStartingGame = false;

                            if (response != null && response.Error == null)
                            {
                                // On success, either the free ante is spent or the ante amount is
                                // taken from local inventory as a negative adjustment.
                                if(_activeSeason.Player.HasFreeAnte)
                                {
                                    _activeSeason.Player.HasFreeAnte = false;
                                }
                                else
                                {
                                    CommonServiceFactory.GetService<InventoryService>().AdjustInventoryLocally(anteKey, -anteCost);
                                }

                                RaisePropertyChanged("SeasonsUpdated");

                                var game = new Game(response);

                                op.CurrentStatus = IndeterminateOperation.Status.Complete;
                                DomainEvents.Raise(new IndeterminateOperationChangedEvent(op));

                                // The details view comes first; its callback loads the PVP
                                // gameboard and shows the new game on it.
                                DiceDuelDetailsViewModel.ShowDetailsView(game, () =>
                                {
                                    CommonServiceFactory.GetService<GameboardsLoader>()
                                        .GetPVPGameboardViewModel(gameboardView =>
                                        {
                                            gameboardView.Game = game;
                                            gameboardView.Show(false);
                                        });
                                });

                                // Registers the new game with GamesManager and starts its
                                // turn-timer check.
                                _gamesManager.UpdateGameSummary(game);
                                ScheduleGameExpireCheck(game);
                            }
                            else if (response != null && response.Error != null)
                            {
                                op.CurrentStatus = IndeterminateOperation.Status.Complete;
                                DomainEvents.Raise(new IndeterminateOperationChangedEvent(op));

                                var openRankedGameErrorAlert = new AlertEvent
                                {
                                    Title = string.Empty,
                                    Message =
                                        LocalizationManager.GetString("OpenDiceDuelErrorMessage",
                                            "We ran into an error creating a Dice Duel. Please try again later!",
                                            "Shown as the body of a popup message when there's an error creating a ranked game.")
                                };

                                DomainEvents.Raise(openRankedGameErrorAlert);
                            }
                        });
                NetworkService.QueueNetworkRequest(request);
            }, null);
        }

        private string CachedRankedFreePlayIdsFileName
        {
            get
            {
                return System.IO.Path.Combine(IOUtility.PersistentDataPath, "DiceDuelsFreePlay-v1.dat");
            }
        }

        #region Tier / Level Info

        /// <summary>
        /// The master tier is the last one, and the last non-master tier is the one before it. Both
        /// need an ActiveSeason, and the non-master lookup needs at least two tiers, or indexing
        /// throws.
        /// </summary>
        public RankedPlayTierModel GetLastNonMasterTier()
        {
            var tiers = ActiveSeason.Season.Tiers;
            return tiers[tiers.Length - 2];
        }
        public RankedPlayTierModel GetMasterTier()
        {
            var tiers = ActiveSeason.Season.Tiers;
            return tiers[tiers.Length - 1];
        }
        /// <summary>
        /// Returns null when there is no active season or the season has no tiers.
        /// </summary>
        public RankedPlayTierModel GetCurrentTier()
        {
            if(ActiveSeason != null && !ActiveSeason.Season.Tiers.IsNullOrEmpty())
            {
                return ActiveSeason.Season.Tiers[GetTierAndLevel(ActiveSeason)[0]];
            }
            return null;
        }
        /// <summary>
        /// Returns the sprite for any wins and streak pair, using the top-down tier and level
        /// searches below.
        /// </summary>
        public Sprite GetRankImage(int wins, int winStreak)
        {
            var tierIndex = GetTierIndex(wins, winStreak);
            var levelIndex = GetLevelIndex(wins, winStreak, tierIndex);
            var staticImages = CommonServiceFactory.GetService<StaticImages>();
            return staticImages.GetSeasonIconSprite(tierIndex, levelIndex);
        }

        /// <summary>
        /// Falls back to the current rank image at the top rank, and to tier 0 level 0 when there
        /// is no season; otherwise shows the sprite for the next tier and level.
        /// </summary>
        public Sprite GetNextRankImage(int? wins = null, int? winStreak = null)
        {
            var nextTierAndLevel = GetNextTierAndLevel();
            if (ActiveSeason != null && nextTierAndLevel.IsNullOrEmpty())
            {
                return GetRankImage(ActiveSeason.Player.Rank.Wins, ActiveSeason.Player.Rank.MasterWinStreak);
            }
            else if (ActiveSeason == null)
            {
                return CommonServiceFactory.GetService<StaticImages>().GetSeasonIconSprite(0, 0);
            }
            var staticImages = CommonServiceFactory.GetService<StaticImages>();
            return staticImages.GetSeasonIconSprite(nextTierAndLevel[0], nextTierAndLevel[1]);
        }

        /// <summary>
        /// Scans tiers from the highest index down and returns the first whose wins and streak
        /// thresholds are both met; tier 0 is returned without checking its threshold. Example:
        /// thresholds of 0, 10 and 25 wins and a player with 30 wins give 2. With no tiers the loop
        /// never runs and -1 comes back.
        /// </summary>
        public int GetTierIndex(int wins, int winStreak)
        {
            if(ActiveSeason == null)
            {
                return 0;
            }

            var tierIndex = ActiveSeason.Season.Tiers.Length - 1;

            for(; tierIndex >= 0; tierIndex--)
            {
                var tier = ActiveSeason.Season.Tiers[tierIndex];
                if(tierIndex == 0)
                {
                    // Always get first tier if none of the others match
                    break;
                }

                if(wins >= tier.TierThresholdReward.Threshold.Wins && winStreak >= tier.TierThresholdReward.Threshold.WinStreak)
                {
                    break;
                }
            }

            return tierIndex;
        }

        /// <summary>
        /// Runs the same top-down search over the levels of the given tier, with level 0 as the
        /// fallback; tierIndex must be a valid index into Tiers.
        /// </summary>
        public int GetLevelIndex(int wins, int winStreak, int tierIndex)
        {
            if (ActiveSeason == null)
            {
                return 0;
            }

            var tier = ActiveSeason.Season.Tiers[tierIndex];
            var levelIndex = ActiveSeason.Season.Tiers[tierIndex].Levels.Length - 1;

            for (; levelIndex >= 0; levelIndex--)
            {
                var level = tier.Levels[levelIndex];
                if (levelIndex == 0)
                {
                    break;
                }

                if (wins >= level.ThresholdRewards.Threshold.Wins && winStreak >= level.ThresholdRewards.Threshold.WinStreak)
                {
                    break;
                }
            }

            return levelIndex;
        }

        /// <summary>
        /// Fraction of progress from the current level to the next, clamped to 0..1. Example: a
        /// current level at 10 wins, the next at 15 and a player at 12 wins give 2 / 5 = 0.4. With
        /// no season it is 0 / 1 = 0.
        /// </summary>
        public float GamesToNextRank
        {
            get
            {
                var percentage = ((float)WinsThisRank() / (float)WinsToProgress());
                percentage = Mathf.Clamp(percentage, 0f, 1f);
                return percentage;
            }
        }

        /// <summary>
        /// Wins gained past the current level's threshold, found through GetTierAndLevel; 0 when
        /// there is no season.
        /// </summary>
        public int WinsThisRank()
        {
            if (_activeSeason != null)
            {
                var tierAndLevel = GetTierAndLevel(_activeSeason);
                if (tierAndLevel.Length >= 2)
                {
                    var tier = tierAndLevel[0];
                    var level = tierAndLevel[1];

                    return _activeSeason.Player.Rank.Wins - _activeSeason.Season.Tiers[tier].Levels[level].ThresholdRewards.Threshold.Wins;
                }
            }
            return 0;
        }

        /// <summary>
        /// Wins between the current level's threshold and the next level's threshold. Returns 0 at
        /// the top rank, and 1 with no season so that GamesToNextRank divides 0 by 1.
        /// </summary>
        public int WinsToProgress()
        {
            if (_activeSeason != null)
            {
                var tierAndLevel = GetTierAndLevel(_activeSeason);
                if (tierAndLevel.Length >= 2)
                {
                    var tier = tierAndLevel[0];
                    var level = tierAndLevel[1];

                    var nextTierAndLevel = GetNextTierAndLevel();
                    if(nextTierAndLevel.IsNullOrEmpty())
                    {
                        // Highest tier
                        return 0;
                    }
                    var nextTier = nextTierAndLevel[0];
                    var nextLevel = nextTierAndLevel[1];

                    return _activeSeason.Season.Tiers[nextTier].Levels[nextLevel].ThresholdRewards.Threshold.Wins -
                           _activeSeason.Season.Tiers[tier].Levels[level].ThresholdRewards.Threshold.Wins;
                }
            }
            return 1;
        }

        #endregion

        #endregion
    }
