/*
 * Keeps the client's caches of game summaries, device-only local games, per-game roll progress and
 * nudge times, and queues the network calls that create, fetch, submit, hide, nudge, forfeit and
 * replay games. Each cache is read asynchronously from a file under the persistent data path and
 * written back as a whole list after changes. Public cache calls made before a file has loaded are
 * re-run by a coroutine that polls the matching loaded flag each frame. Start waits for services,
 * then for login, then loads the caches and subscribes to push, deep-link and login events. Server
 * replies are merged into the summary dictionary, which backs the filtered game lists and the
 * "Games" change notification.
 */
using Opencoding.CommandHandlerSystem;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Dice.Client.LocalDtos;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.Networking;
using Dice.Client.Modules.UI;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;
using ClientGameState = TorneVik.Dice.Common.ClientGameState;

namespace Dice.Client.Modules.Game
{
    /// <summary>
    /// Besides this attribute, Awake registers the instance with CommonServiceFactory, which is how
    /// the rest of the client looks it up.
    /// </summary>
    [RegisteredSingleton]
    public class GamesManager : PropertyNotifyingMonoBehaviour
    {
        /// <summary>
        /// PlayerPrefs key for the last id handed out by GetNextLocalGameID; the stored value is
        /// zero or negative.
        /// </summary>
        private static readonly string localGameLatestIdPrefsKey = "GAME_LOCALID_KEY";

        /// <summary>
        /// Summaries keyed by GameId. It holds server games and also summaries built from local
        /// games by UpdateLocalGameCells, and is cleared and refilled each time the summary cache
        /// is reloaded.
        /// </summary>
        private Dictionary<string, GameInfoDto> _gameSummariesById = new Dictionary<string, GameInfoDto>();
        /// <summary>
        /// Local games keyed by gameIdString. Reloading merges into it rather than clearing it, so
        /// entries already in memory survive a reload even if the file lacks them.
        /// </summary>
        private Dictionary<string, LocalGameData> _localGamesById = new Dictionary<string, LocalGameData>();
        /// <summary>
        /// Roll progress keyed by gameId. It is replaced as a whole when the roll file is read, and
        /// rewritten to disk after every add or remove.
        /// </summary>
        private Dictionary<string, GameRollData> _gameRollsById = new Dictionary<string, GameRollData>();
        /// <summary>
        /// Last nudge time per game id, persisted through SaveNudgeStatuses each time NudgeUser
        /// runs.
        /// </summary>
        private Dictionary<string, GameNudgeStatus> _gameNudgeStatuses = new Dictionary<string, GameNudgeStatus>();

		/// <summary>
		/// Bounds the local id cycle in GetNextLocalGameID, so with 20 the ids run from -1 to -20
		/// and then wrap back to -1.
		/// </summary>
		private int _maxLocalSavedGames = 20;
        
        /// <summary>
        /// Stops overlapping list refreshes. It is set just before the request is queued and
        /// cleared first thing in its callback, including on errors.
        /// </summary>
        private bool _isRefreshing = false;
        private EventManager _eventManager;
        /// <summary>
        /// Becomes true only after a successful server list response, not after reading the cache
        /// file, and goes back to false at the start of each summary reload.
        /// </summary>
        private bool _summariesLoaded = false;
        /// <summary>
        /// Set false when a load starts and true in the load callback even if no file existed;
        /// public local-game calls defer until it is true.
        /// </summary>
        private bool _localGamesLoaded = false;
        /// <summary>
        /// Same rule as _localGamesLoaded, for the roll cache and the roll calls.
        /// </summary>
        private bool _gameRollsLoaded = false;
        /// <summary>
        /// Set at the end of Start, so a resume before startup has finished does not trigger a
        /// refresh in OnApplicationPause.
        /// </summary>
        private bool _isStarted;

        public virtual bool SummariesLoaded
        {
            get { return _summariesLoaded; }
        }


        public GamesManager(): base () {}

        /// <summary>
        /// Registering here, before any Start runs, lets other components fetch this service from
        /// their own Start methods.
        /// </summary>
        void Awake() 
		{
			CommonServiceFactory.Register<GamesManager>(this);
        }

        /// <summary>
        /// Runs as a coroutine: roll data is loaded once services are up, everything else once the
        /// user is ready to play, and the event handlers are registered only after that second
        /// wait.
        /// </summary>
        IEnumerator Start()
        {
            _eventManager = CommonServiceFactory.GetService<EventManager> ();
            var authManager = CommonServiceFactory.GetService<AuthenticationManager> ();

            // The caches are read only after services are initialised and the user can play.
            // Before that the refresh request could not be sent. Roll progress is only local, and
            // the tutorial's board, played before anyone logs in, waits for it.
            yield return new WaitWhile (() => AppConfig.IsTorneVikServicesInitialized == false);
            LoadCachedGameRolls ();
            yield return new WaitWhile (() => authManager.IsReadyToPlay == false);

            // ReloadData reads the roll file a second time. While that second read is pending,
            // _gameRollsLoaded is false again and roll calls defer until it returns.
            ReloadData ();

            // Only game-related push types are acted on; other pushes reaching this handler are
            // ignored.
            DomainEvents.RegisterDomainEventHandler<PushMessageReceivedEvent> (evt => {

                if (this.IsGamePushMessage(evt.Message.Type))
                {
					// Because == groups left to right, the first test reads (Type == MessageNew)
					// == false. Every type except MessageNew is downloaded; MessageNew is
					// downloaded only when the push opened the app.
					if(evt.Message.Type == PushMessageType.MessageNew == false || (evt.IsFromAppOpen && evt.Message.Type == PushMessageType.MessageNew))
					{
	                    // DownloadGame updates the cached summary and raises an entity change even
	                    // when the board is not opened, so lists pick up the new turn.
	                    this.DownloadGame (evt.Message.GameId, (err, game) =>
	                    {
	                        // The board is opened only for the push that launched the app, and a
	                        // MessageNew push also opens the chat.
	                        if (evt.IsFromAppOpen && game != null)
	                        {
	                            this.OpenGame(game, evt.Message.Type == PushMessageType.MessageNew);
	                        }
	                    });
					}
                }
            });

            // Matches only the host "game" with the path "/random/start", ignoring case in the
            // path. Any other deep link is left to other handlers.
            DomainEvents.RegisterDomainEventHandler<DeepLinkRequestedEvent>(evt =>
            {
                if (evt.Uri.Host == "game" && evt.Uri.AbsolutePath.Equals("/random/start", StringComparison.OrdinalIgnoreCase))
                {
                    // Failures are already shown as alerts inside CreateGame, so this callback
                    // only has to handle the success case where a game came back.
                    this.CreateGame(-1, StartContext.DeepLink, (err, newGame) =>
                    {
                        if (newGame != null)
                        {
                            CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel(gameboardView =>
                            {
                                gameboardView.Game = newGame;
                                gameboardView.Show(false);
                            });
                        }
                    });
                }
            });
			
			// Before the first successful refresh, Start's own ReloadData covers the load, so a
			// login only triggers a reload once summaries have been loaded.
			DomainEvents.RegisterDomainEventHandler<UserLoggedInEvent>(evt =>
            {
                if (this._summariesLoaded)
                {
                    Debug.Log("Reloading games due to login...");
                    this.ReloadData();
                }
            });

            _isStarted = true;
        }

        /// <summary>
        /// The five push types treated as game events by the push handler in Start.
        /// </summary>
        private bool IsGamePushMessage(PushMessageType type)
        {
            return type == PushMessageType.Turn
                || type == PushMessageType.Nudge
                || type == PushMessageType.Invite
                || type == PushMessageType.Forfeit 
                || type == PushMessageType.MessageNew;
        }

        /// <summary>
        /// The four loads run asynchronously and their callbacks can finish in any order. When the
        /// summary file is read, its callback calls UpdateGameSummaries, which reloads local games
        /// again and then asks the server for the list.
        /// </summary>
        private void ReloadData()
        {
            this.LoadCachedGameSummaries();
            this.LoadCachedLocalGames();
            this.LoadCachedGameRolls();
            this.LoadCachedNudgeStatuses();
        }

        /// <summary>
        /// The game is always assigned to the board view, but the view is shown, and chat opened,
        /// only when it is not already the top of the RootViewStack. A push for the game on screen
        /// therefore refreshes it without stacking a second copy.
        /// </summary>
        private void OpenGame(Game game, bool forChat = false)
        {
            CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel(gameboardView =>
            {
                gameboardView.Game = game;

                var stack = CommonServiceFactory.GetService<RootViewStack>();
                if (stack.Current != gameboardView)
                {
                    gameboardView.Show(false);

                    if (forChat)
                    {
                        gameboardView.OpenChat();
                    }
                }
            });
        }

        private void LoadCachedGameSummaries()
        {
            // Clearing up front means GameSummaries and the derived lists are empty until the file
            // callback runs.
            _summariesLoaded = false;
            _gameSummariesById.Clear();

             LocalStorage.GetObjectAsync<List<GameInfoDto>>(GameSummariesFilename, (cachedGameSummaries) => {

                 if(cachedGameSummaries != null)
                 {
                    foreach(var summary in cachedGameSummaries)
                    {
                        // Summaries that share a GameId overwrite each other, so the last one in
                        // the file wins.
                        _gameSummariesById[summary.GameId] = summary; 
                    }
                 }
            
                // Raised even when no file existed, so bound lists redraw before the server
                // refresh below.
                RaisePropertyChanged("Games");

                this.UpdateGameSummaries();
            });
        }

        /// <summary>
        /// Runs the callback only when the id is found. After the cache has loaded, an unknown id
        /// gets no callback at all.
        /// </summary>
        public void GetLocalGame(string id, Action<Game> callback)
        {
            if (_localGamesLoaded)
            {
                LocalGameData localGameData;
                if (this._localGamesById.TryGetValue(id, out localGameData))
                {
                    // A new Game is built from the stored data on every call, so callers never
                    // share the cached record.
                    Game localGame = LocalGameDataExtensions.GenerateLocalGameFromData(localGameData);
                    callback(localGame);
                }
            }
            else
            {
                // If the cache is still loading, the same lookup is retried once the load
                // finishes.
                StartCoroutine(GetLocalGameDeferred(id, callback));
            }
        }

        /// <summary>
        /// Polls once per frame and then re-enters GetLocalGame, which now takes the loaded branch.
        /// </summary>
        private IEnumerator GetLocalGameDeferred(string id, Action<Game> callback)
        {
            while (_localGamesLoaded == false)
            {
                yield return null;
            }

            this.GetLocalGame(id, callback);
        }

        /// <summary>
        /// Always answers: null for an empty or null id or for an unknown id, the stored record
        /// otherwise. The answer is synchronous once the cache has loaded and deferred before that.
        /// </summary>
        public void GetGameRollsData(string id, Action<GameRollData> callback)
        {
            if (!string.IsNullOrEmpty(id))
            {
                if (_gameRollsLoaded)
                {
                    GameRollData gameRollData;
                    if (_gameRollsById.TryGetValue(id, out gameRollData))
                    {
                        callback(gameRollData);
                    }
                    else
                    {
                        callback(null);
                    }
                }
                else
                {
                    StartCoroutine(GetGameRollDataDeferred(id, callback));
                }
            }
            else
            {
                callback(null);
            }
        }

        /// <summary>
        /// Polls once per frame until the roll cache has loaded, then repeats the lookup.
        /// </summary>
        private IEnumerator GetGameRollDataDeferred(string id, Action<GameRollData> callback)
        {
            while (_gameRollsLoaded == false)
            {
                yield return null;
            }

            this.GetGameRollsData(id, callback);
        }

        private void LoadCachedLocalGames()
        {
            _localGamesLoaded = false;

            // Entries from the file overwrite entries in memory with the same id and add the rest;
            // nothing is removed.
            LocalStorage.GetObjectAsync<List<LocalGameData>>(LocalGamesFilename, (cachedLocalGames) => {

                if(cachedLocalGames != null)
                {
                    foreach(var localGameData in cachedLocalGames)
                    {
                        if (_localGamesById.ContainsKey(localGameData.gameIdString))
                        {
                            _localGamesById[localGameData.gameIdString] = localGameData;
                        }
                        else
                        {
                            _localGamesById.Add(localGameData.gameIdString, localGameData);
                        }
                    }

                    // Runs only when a file was read, turning each local game into a summary so
                    // local games appear in the game lists.
                    this.UpdateLocalGameCells();
                }

                // Set even when the file was missing, so deferred callers continue with whatever
                // is in memory.
                _localGamesLoaded = true;
            });
        }

        private void UpdateLocalGameCells()
        {
            foreach (var localGameId in this._localGamesById.Keys)
            {
                // GenerateGameSummary goes through the private GameInfoDto overload, which merges
                // in memory without saving the summary file or raising "Games".
                this.UpdateGameSummary(this._localGamesById[localGameId].GenerateGameSummary());
            }
        }

        /// <summary>
        /// Scans the summaries in a linear pass and returns 0 for an unknown id or while the
        /// summaries are empty, for example during a reload.
        /// </summary>
        public int GetUnreadMessageCount(string gameId)
        {
            foreach (var gameSummary in _gameSummariesById.Values.NullSafeEnumerable())
            {
                if (gameSummary.GameId == gameId)
                {
                    return gameSummary.UnreadMessageCount;
                }
            }

            return 0;
        }

        public void MarkMessagesRead(string id)
        {
            foreach (var gameSummary in _gameSummariesById.Values.NullSafeEnumerable())
            {
                if (gameSummary.GameId == id)
                {
                    // This edits the cached instance in place; the private overload called next
                    // copies it onto itself. The summary file is not saved here, so the zero
                    // reaches disk with the next full save of the list.
                    gameSummary.UnreadMessageCount = 0;
                    UpdateGameSummary(gameSummary);
                    break;
                }
            }
        }
        
        private void LoadCachedNudgeStatuses()
        {
            // Replaces the dictionary only when a file was read; if it is missing, the statuses
            // already in memory are kept.
            LocalStorage.GetObjectAsync<List<GameNudgeStatus>>(GameNudgeStatusesFilename, statuses =>
            {
                if (statuses != null)
                {
                    _gameNudgeStatuses.Clear();
                    foreach (var status in statuses)
                    {
                        _gameNudgeStatuses[status.GameId] = status;
                    }
                }
            });
        }
        
        private void SaveNudgeStatuses()
        {
            // Writes a snapshot of the current values as a new list, so later changes to the
            // dictionary do not touch the list being saved.
            LocalStorage.SaveObjectAsync(GameNudgeStatusesFilename, new List<GameNudgeStatus>(_gameNudgeStatuses.Values));
        }

        private void LoadCachedGameRolls()
        {
			_gameRollsLoaded = false;
			
			// A file read replaces the whole dictionary. Add throws on a repeated key, so the ids
			// in the file must be distinct.
			LocalStorage.GetObjectAsync<List<GameRollData>>(GameRollsDataFilename, (cachedGameRolls) => {

                if(cachedGameRolls != null)
                {
					_gameRollsById.Clear();
                    foreach(var gameRoll in cachedGameRolls)
                    {
                        _gameRollsById.Add(gameRoll.gameId, gameRoll);
                    }
                }

                // Set even when no file existed, releasing any deferred roll calls.
                _gameRollsLoaded = true;
            });
        }
        
        /// <summary>
        /// Hands out ids counting down from the stored value and wrapping at the limit: stored 0
        /// gives -1, stored -19 gives -20, and stored -20 gives -21, which is below -20 and so
        /// becomes -1. Each id is saved before it is returned so the next call continues from it
        /// after a restart.
        /// </summary>
        public virtual string GetNextLocalGameID()
        {
            int curId = PlayerPrefs.GetInt(localGameLatestIdPrefsKey, 0);
            curId--;
			if (curId < ( -1 * _maxLocalSavedGames))
            {
                curId = -1;
            }
            
            PlayerPrefs.SetInt(localGameLatestIdPrefsKey, curId);
            PlayerPrefs.Save();
            
            // Formatting with InvariantCulture keeps the id string the same on every device
            // culture, because it is used as a dictionary key.
            return curId.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reloads local games, then refreshes the server list with a callback that does nothing.
        /// </summary>
        public virtual void UpdateGameSummaries()
        {
            LoadCachedLocalGames();
            this.UpdateGameSummaries(response => {});
        }

        /// <summary>
        /// Unity calls this with false when the app resumes, which triggers a refresh once Start
        /// has finished.
        /// </summary>
        private void OnApplicationPause(bool pauseStatus)
        {
            if (_isStarted && pauseStatus == false)
            {
                UpdateGameSummaries();
            }
        }

        /// <summary>
        /// The stored record is rebuilt from the Game by Create each time, not merged with the old
        /// one. The whole local-game dictionary is then saved. Calls made before the cache has
        /// loaded are deferred and replayed with the same arguments.
        /// </summary>
        public void UpdateCachedLocalGame(Game localGame, bool didForfeit = false, bool removeLocalGame = false)
        {
            if (_localGamesLoaded)
            {
                if (_localGamesById.ContainsKey(localGame.GameId))
                {
                    if (removeLocalGame)
                    {
                        // Removal happens only when the game is already cached, and the save below
                        // then writes the list without it.
                        _localGamesById.Remove(localGame.GameId);
                    }
                    else
                    {
                        LocalGameData cachedGame = localGame.Create();
                        if (didForfeit)
                        {
                            cachedGame.wasForfiet = true;
                            // player1Forfiet is true only when the resigning player id is set and
                            // equals the signed-in user's id.
                            cachedGame.player1Forfiet = (localGame.ResigningPlayerId == CommonServiceFactory.GetService<UserService>().User.Id && localGame.ResigningPlayerId != null);
                        }
                        this._localGamesById[localGame.GameId] = cachedGame;
                    }
                }
                else
                {
                    LocalGameData cachedGame = localGame.Create();
                    if (didForfeit)
                    {
                        cachedGame.wasForfiet = true;
                        cachedGame.player1Forfiet = (localGame.ResigningPlayerId == CommonServiceFactory.GetService<UserService>().User.Id && localGame.ResigningPlayerId != null);
                    }
                    this._localGamesById.Add(localGame.GameId, cachedGame);
                }

                // Saves every local game each time one changes; summaries are not touched here.
                LocalStorage.SaveObjectAsync(LocalGamesFilename, new List<LocalGameData>(_localGamesById.Values));
            }
            else
            {
                StartCoroutine(AddLocalGameDeferred(localGame, didForfeit, removeLocalGame));
            }
        }

        /// <summary>
        /// Waits until local games have loaded, then applies the change through
        /// UpdateCachedLocalGame.
        /// </summary>
        private IEnumerator AddLocalGameDeferred(Game localGame, bool didForfeit, bool removeLocalGame)
        {
            while (_localGamesLoaded == false)
            {
                yield return null;
            }

            this.UpdateCachedLocalGame(localGame, didForfeit, removeLocalGame);
        }

		/// <summary>
		/// An empty or null gameId is ignored without a callback or error. An existing entry is
		/// replaced by the new record and the full roll list is saved.
		/// </summary>
		public void UpdateCachedGameRolls(GameRollData gameRollData)
		{
            if (!string.IsNullOrEmpty(gameRollData.gameId))
            {
                if (_gameRollsLoaded)
                {
                    if (_gameRollsById.ContainsKey(gameRollData.gameId))
                    {
                        _gameRollsById.Remove(gameRollData.gameId);
                        this._gameRollsById.Add(gameRollData.gameId, gameRollData);
                    }
                    else
                    {
                        this._gameRollsById.Add(gameRollData.gameId, gameRollData);
                    }

                    LocalStorage.SaveObjectAsync(GameRollsDataFilename, new List<GameRollData>(_gameRollsById.Values));
                }
                else
                {
                    StartCoroutine(AddGameRollDataDeferred(gameRollData));
                }
            }
		}
		
		public void RemoveCachedGameRolls(string gameId)
		{
            // A null id or the id "0" is ignored.
            if (gameId != null && gameId != "0")
            {
                if (_gameRollsLoaded)
                {
                    if(_gameRollsById.ContainsKey(gameId))
                    {
                        _gameRollsById.Remove(gameId);
                    }
                    // Saves even when the id was not present, so the file is rewritten from
                    // memory.
                    LocalStorage.SaveObjectAsync(GameRollsDataFilename, new List<GameRollData>(_gameRollsById.Values));
                }
                else
                {
                    StartCoroutine(RemoveGameRollDataDeferred(gameId));
                }
            }
        }

        /// <summary>
        /// Replays the add once the roll cache has loaded.
        /// </summary>
        private IEnumerator AddGameRollDataDeferred(GameRollData gameRollData)
        {
            while (_gameRollsLoaded == false)
            {
                yield return null;
            }

            this.UpdateCachedGameRolls(gameRollData);
        }

        /// <summary>
        /// Replays the removal once the roll cache has loaded.
        /// </summary>
        private IEnumerator RemoveGameRollDataDeferred(string gameId)
        {
            while (_gameRollsLoaded == false)
            {
                yield return null;
            }

            this.RemoveCachedGameRolls(gameId);
        }
        
        /// <summary>
        /// A call made while a refresh is still in flight is dropped and its callback is never
        /// invoked. Otherwise the callback receives the response in every outcome, including a null
        /// response or an error.
        /// </summary>
        public virtual void UpdateGameSummaries(Action<Response<GameListResponse>> callback)
        {
            if (!_isRefreshing)
            {
                // We need to fetch the version if we have it already to get noop responses for unchanged games
                var gameVersions = new List<GameVersionDto>();
                foreach(var gameInfo in _gameSummariesById.Values)
                {
                    // Local games are left out of the request; only server games are sent with
                    // their versions.
                    if(!gameInfo.IsLocalGame())
                    {
                        gameInfo.FetchClientFields();
                        gameVersions.Add(new GameVersionDto { GameId = gameInfo.GameId, Version = gameInfo.Version });
                    }
                }

                var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetGames(gameVersions,
                    (response) =>
                    {
                        // Cleared before anything else so a failed refresh does not block later
                        // ones.
                        _isRefreshing = false;
                        if (response == null || response.Error != null)
                        {
                            if(response == null)
                            {
                                UnityEngine.Debug.LogWarning("Null response getting games from server");
                            }
                            else
                            {
                                UnityEngine.Debug.LogWarning("Error getting games from server: " + response.Error);
                            }
                        }
                        else
                        {
                            foreach (var gameSummary in response.Data.ShowGames.NullSafeEnumerable())
                            {
                                GameInfoDto newFields = null;
                                // A new id stores the response object itself. A known id has its
                                // fields copied onto the cached instance, so that object keeps its
                                // identity while taking the new values.
                                if (!_gameSummariesById.TryGetValue(gameSummary.GameId, out newFields))
								{
									newFields = gameSummary;
                                    _gameSummariesById[gameSummary.GameId] = newFields;
								}
                                else
                                {
									gameSummary.MemberwiseCloneTo(newFields);
								}
                                
								newFields.FetchClientFields();
                            }
                            // Ids the server lists as hidden are dropped from the cache before the
                            // save below.
                            foreach (var game in response.Data.HideGames.NullSafeEnumerable())
                            {
                                _gameSummariesById.Remove(game.GameId);
                            }
                            LocalStorage.SaveObjectAsync(GameSummariesFilename, new List<GameInfoDto>(this._gameSummariesById.Values));
                            _summariesLoaded = true;

                            RaisePropertyChanged("Games");

                            // Counts come from the merged dictionary: their-turn games that are
                            // neither ranked nor local, your-turn games with a tournament id, and
                            // your-turn games that are neither ranked nor local.
                            DomainEvents.Raise<GamesListUpdatedEvent>(
                                new GamesListUpdatedEvent
                                    {
                                        NumPvPTheirTurnGames =
                                            this.TheirTurnGames.Where(x => x.IsRanked == false && x.IsLocalGame() == false).Count(),
                                        NumTournamentYourTurnGames =
                                            this.YourTurnGames.Where(x => string.IsNullOrEmpty(x.TournamentId) == false).Count(),
                                        NumPvPYourTurnGames =
                                            this.YourTurnGames.Where(x => x.IsRanked == false && x.IsLocalGame() == false).Count(),
                                    }
                                );
                        }
                        callback(response);
                    });
				// The flag is set before queueing, so a second call made right after this one is
				// dropped.
				_isRefreshing = true;
                NetworkService.QueueNetworkRequest(request);
            }
        }
        
        /// <summary>
        /// Only a reply with no error, with data and with a game yields a Game. That game updates
        /// the summary (which saves and raises "Games") and raises an entity change. Otherwise the
        /// handler gets the error with a null game, which can be (null, null) when the reply had no
        /// game.
        /// </summary>
        public virtual void DownloadGame(string id, Action<Error, Game> handler)
		{
            var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetGame(id, response =>
			{
                Game game = null;
                if (response.Error == null && response.Data != null && response.Data.Game != null)
                {
					response.Data.Game.FetchClientFields();
					game = new Game(response);
                    UpdateGameSummary(game);
                    Entities<Game>.RaiseEntityChanged(game);
                }
                
				handler(response.Error, game);
			});
			NetworkService.QueueNetworkRequest(request);
        }
        
        public void NudgeUser(string gameId, Action<Response> callback)
        {
            //nudge user and store local time on disk
            var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().NudgeUser(gameId, callback);
            // The nudge time is recorded as soon as the request is queued, independent of the
            // server result handed to the callback.
            NetworkService.QueueNetworkRequest(request);
            GameNudgeStatus status = null;
            if (!_gameNudgeStatuses.TryGetValue(gameId, out status))
            {
                status = new GameNudgeStatus {GameId = gameId};
                _gameNudgeStatuses[gameId] = status;
            }
            status.LastNudgedTime = DateTime.UtcNow;
            SaveNudgeStatuses();
        }
        
        /// <summary>
        /// Both checks must pass. For example, a last nudge 30 hours ago gives 1.25 days and
        /// passes, but a last move 20 hours ago gives about 0.83 days and the result is false.
        /// LastMoveDate must have a value for games that pass the first check.
        /// </summary>
        public bool HasNudgeTimeElapsed(GameInfoDto game)
        {
            var result = true; //can always nudge if never nudged before
            
            //check last nudge time from client
            GameNudgeStatus status = null;
            if (_gameNudgeStatuses.TryGetValue(game.GameId, out status))
            {
                //nudge allowed only if last nudge was from more than a day
                if ((NetworkService.ApproximateServerTime - status.LastNudgedTime).TotalDays < 1)
                {
                    result = false;
                }
            }
            
            //check with server supplied last move time if still allowed to nudge
            if (result)
            {
                //reset to false if the last move time from server was less than a day
                result = (NetworkService.ApproximateServerTime - game.LastMoveDate.Value).TotalDays >= 1;
            }
            
            return result;
        }

		// show a popup for every available daily achievement at once, unless they have already been seen.
		public virtual void ShowDailyAchievement()
        {
			// Nothing is shown once the awards manager reports the daily achievements as seen;
			// this method does not mark them seen itself.
			AwardsManager awardsManager = CommonServiceFactory.GetService<AwardsManager> ();
			if(awardsManager.HasSeenDailyAchievements() == false)
			{
				var achievements = awardsManager.DailyAwards;
				var toastList = new List <Toast>();
				
				if(achievements.IsNullOrEmpty() == false)
				{
					foreach(var achievement in achievements)
					{
						DailyAchievementToast dailyToast = new DailyAchievementToast(achievement);
						toastList.Add(dailyToast);
					}
				}
				// The list is enqueued even when empty, which happens when there are no daily
				// awards.
				CommonServiceFactory.GetService<ToasterManager>().Enqueue (toastList);
			}
        }
        
        /// <summary>
        /// A charge is made only when the status exists, no free replays remain and no global free
        /// replay applies. For example, Cost 10 with FreeNumberAvailable 0 deducts 10 locally and
        /// sends 10, while FreeNumberAvailable 1 sends 0 and leaves the inventory alone. The
        /// loading popup is created before the check and released on both the failure path and in
        /// the response.
        /// </summary>
        public void ActivatePvPTripleReplay(Game game, Action<GameGetResponse, Error> callback)
        {
            var loadingPopup = new IndeterminateOperationPopup(LocalizationManager.GetString("TripleReplayLoading", "Replay...", "Shown as indeterminate progress while activating Triple Replay"));
            
            var cost = 0;
            if (game.DevicePlayer.DoOverStatus != null && game.DevicePlayer.DoOverStatus.FreeNumberAvailable == 0 && !game.DevicePlayer.DoOverStatus.HasGlobalFreeDoOver)
            {
                // Inventory is debited locally before the request is sent; a non-null error stops
                // here without contacting the server.
                var error = CommonServiceFactory.GetService<InventoryService>().AdjustInventoryLocally(game.DevicePlayer.DoOverStatus.CostCommodityKey, -game.DevicePlayer.DoOverStatus.Cost);
                if (error != null)
                {
                    loadingPopup.ReleaseReservation();
                    callback(null, error);
                    return;
                }
                
                cost = game.DevicePlayer.DoOverStatus.Cost;
            }
            
            var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().ActivatePvPTripleReplay(game.GameId, cost,
                 response =>
                 {
	                 loadingPopup.ReleaseReservation();
	
	                 // TripleReplayUsedEvent is raised only on a reply with no error; the callback
	                 // then gets the reply's data and error either way.
	                 if (response != null && response.Error == null)
	                 {
		                 DomainEvents.Raise<TripleReplayUsedEvent>(new TripleReplayUsedEvent());
	                 }
	
	                 if (callback != null)
	                 {
		                 callback(response.Data, response.Error);
	                 }
                 });
            NetworkService.QueueNetworkRequest(request);
        }
        
        /// <summary>
        /// Popup and cost for the most recent PvE replay activation, set by
        /// TrippleReplayAdjustInventoryPvEGame. Both PvE response handlers read these fields when
        /// the reply arrives.
        /// </summary>
        private IndeterminateOperationPopup _pveTripleReplayLoadingPopup;
        private int _pveTripleReplayCost;
        
        /// <summary>
        /// Charges through the shared helper, releasing its popup and reporting the error if the
        /// local debit fails. Otherwise it sends the tower and game ids with the cost the helper
        /// recorded.
        /// </summary>
        public void ActivateDMSTripleReplay(string towerId, Game game, string gameId, Action<MutateGameResponse, Error> callbackDMS)
        {
            var error = this.TrippleReplayAdjustInventoryPvEGame(game);
            if(error != null)
            {
                _pveTripleReplayLoadingPopup.ReleaseReservation();
                
                if(callbackDMS != null)
                {
                    callbackDMS(null, error);
                }         
                
                return;
            }
            
            var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().ActivateDMSTripleReplay(towerId, gameId, 
                _pveTripleReplayCost, 
                response =>
                {
                    // Reads the field at reply time, so it releases whichever popup the latest PvE
                    // activation stored.
                    if(_pveTripleReplayLoadingPopup != null)
                    {
                        _pveTripleReplayLoadingPopup.ReleaseReservation();
                    }
                    if (response != null && response.Error == null)
                    {
                        DomainEvents.Raise<TripleReplayUsedEvent>(new TripleReplayUsedEvent());
                    }
                    
                    if(callbackDMS != null)
                    {
                        callbackDMS(response.Data, response.Error);
                    }
                });
            NetworkService.QueueNetworkRequest(request);            
        }
        
        /// <summary>
        /// Same flow as the DMS path, but the request also carries
        /// LuckyDiceChallengeManager.BossChallengeKey.
        /// </summary>
        public void ActivateLuckyDiceTripleReplay(string gameID, Game game, Action<PvEMutateGameResponse, Error> callbackLuckyDice)
        {
            var error = this.TrippleReplayAdjustInventoryPvEGame(game);
            if(error != null)
            {
                _pveTripleReplayLoadingPopup.ReleaseReservation();
                
                if(callbackLuckyDice != null)
                {
                    callbackLuckyDice(null, error);
                }
                
                return;
            }
            
            var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().ActvateLuckyDiceTripleReplay(gameID, _pveTripleReplayCost, 
                response =>
                {
                    if(_pveTripleReplayLoadingPopup != null)
                    {
                        _pveTripleReplayLoadingPopup.ReleaseReservation();
                    }
                    if (response != null && response.Error == null)
                    {
                        DomainEvents.Raise<TripleReplayUsedEvent>(new TripleReplayUsedEvent());
                    }
                    
                    if(callbackLuckyDice != null)
                    {
                        callbackLuckyDice(response.Data, response.Error);
                    }
                }, LuckyDiceChallengeManager.BossChallengeKey);
            NetworkService.QueueNetworkRequest(request);   
        }
        
        /// <summary>
        /// Creates a new popup on every call, so callers can always release it. It resets the cost
        /// to 0 and sets it to the debited amount only when a charge applies, using the same rule
        /// as the PvP path.
        /// </summary>
        private Error TrippleReplayAdjustInventoryPvEGame(Game game)
        {
            Error error = null;
            this._pveTripleReplayLoadingPopup = new IndeterminateOperationPopup(LocalizationManager.GetString("TripleReplayLoading", "Replay...", "Shown as indeterminate progress while activating Triple Replay"));
                    
            _pveTripleReplayCost = 0;
            if (game.DevicePlayer.DoOverStatus != null && game.DevicePlayer.DoOverStatus.FreeNumberAvailable == 0 && !game.DevicePlayer.DoOverStatus.HasGlobalFreeDoOver)
            {
                error = CommonServiceFactory.GetService<InventoryService>().AdjustInventoryLocally(game.DevicePlayer.DoOverStatus.CostCommodityKey, -game.DevicePlayer.DoOverStatus.Cost);
                _pveTripleReplayCost = game.DevicePlayer.DoOverStatus.Cost;
            }

            return error;
        }
        
        /// <summary>
        /// A missing state version is sent as 0. On success, ranked seasons are refreshed when the
        /// game passed in is ranked and over. TurnSubmittedEvent carries that same pre-submit game,
        /// and the handler gets a Game built from the reply after the entity change and summary
        /// update. A reply with an error gets (error, null); a reply with neither error nor data
        /// gets no handler call.
        /// </summary>
        public virtual void SubmitTurn(Game game, bool declined, bool resigned, bool usedBonusRoll, bool disableRollValidation, Action<Error, Game> handler)
        {
            var req = CommonServiceFactory.GetService<DiceNetworkRequestFactory>()
                    .SubmitTurn(game, game.DevicePlayer.State, game.DevicePlayer.StateVersion.HasValue ? game.DevicePlayer.StateVersion.Value : 0, game.IsGameAccepted, declined, resigned, usedBonusRoll, disableRollValidation,
                                response => {
									if(response.Error == null && response.Data != null)
									{
					                    if (game.IsRanked && game.IsGameOver)
					                    {
					                        CommonServiceFactory.GetService<RankedPlayManager>().UpdateSeasons(true);
					                    }

                                        //Raise game turn event for all games.
                                        var turnSubmittedEvent = new TurnSubmittedEvent();
                                        turnSubmittedEvent.Game = game;
                                        DomainEvents.Raise<TurnSubmittedEvent>(turnSubmittedEvent);

									    response.Data.Game.FetchClientFields();
					                    var updatedGame = new Game(response);
										Entities<Game>.RaiseEntityChanged(updatedGame);
					                    UpdateGameSummary(updatedGame);
					                    handler(response.Error, updatedGame);
									}
				                   else if (response != null && response.Error != null )
									{
										handler(response.Error, null);
									}
									
               				   });
            NetworkService.QueueNetworkRequest(req);
        }

        /// <summary>
        /// Returns the live values of the dictionary. The lists below are lazy queries, so they
        /// reflect the cache at the moment they are enumerated.
        /// </summary>
        public virtual IEnumerable<GameInfoDto> GameSummaries
        {
            get { return _gameSummariesById.Values; }
        }

        /// <summary>
        /// Games not over where it is the user's turn, newest move first.
        /// </summary>
        public IEnumerable<GameInfoDto> YourTurnGames
        {
            get
            {
                return this.GameSummaries
                    .Where(game => game.IsGameOver == false && game.IsYourTurn == true)
                    .OrderByDescending(game => game.LastMoveDate);
            }
        }

        /// <summary>
        /// Your-turn games limited to plain PvP: no tournament id, no sit-and-go tier and not a
        /// gifting game.
        /// </summary>
        public IEnumerable<GameInfoDto> YourTurnPVPGames
        {
            get
            {
                return this.GameSummaries
                                    .Where(game => game.IsGameOver == false && game.IsYourTurn == true && game.TournamentId == null && !game.SitAndGoTierId.HasValue && !game.IsGiftingGame)
                    .OrderByDescending(game => game.LastMoveDate);
            }
        }

        /// <summary>
        /// Games not over where it is the opponent's turn, newest move first.
        /// </summary>
        public IEnumerable<GameInfoDto> TheirTurnGames
        {
            get
            {
                return this.GameSummaries
                    .Where(game => game.IsGameOver == false && game.IsYourTurn == false)
                    .OrderByDescending(game => game.LastMoveDate);
            }
        }

        /// <summary>
        /// A finished game still unclaimed in EventManager is left out here and shows up only in
        /// PendingCompletedGames.
        /// </summary>
        public IEnumerable<GameInfoDto> FinishedGames
        {
            get
            {
                return this.GameSummaries
                    .Where(game => game.IsGameOver == true && _eventManager.IsUnclaimedGame(game.GameId) == false)
                    .OrderByDescending(game => game.LastMoveDate);
            }
        }

        /// <summary>
        /// Unclaimed games by EventManager's record alone, whether or not the summary says the game
        /// is over.
        /// </summary>
        public IEnumerable<GameInfoDto> PendingCompletedGames
        {
            get
            {
                return this.GameSummaries
                    .Where(game => _eventManager.IsUnclaimedGame(game.GameId) == true)
                    .OrderByDescending(game => game.LastMoveDate);
            }
        }
        
        /// <summary>
        /// Only re-raises "Games" so the finished and pending lists are re-evaluated against
        /// EventManager's current state.
        /// </summary>
        public void ViewedGameEnd (string gameId)
        {
            RaisePropertyChanged("Games");
        }
        
        /// <summary>
        /// Notifies listeners only; no server request is made.
        /// </summary>
        public void RefreshGames ()
        {
            RaisePropertyChanged("Games");
        }

		/// <summary>
		/// Blocked-opponent errors show an alert that puts opponentName in place of "~" and call
		/// onComplete when it is dismissed. Any other error shows a generic alert and never calls
		/// onComplete. On success PvPGameStartedEvent is raised first, and the game is null if the
		/// reply carried none.
		/// </summary>
		public virtual void CreateGame(int opponentUserId, StartContext startContext, Action<Error, Game> onComplete, string opponentName = null)
        {
			var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().CreatePvpBuddyGame(opponentUserId, StartContext.Buddies, AppConfig.PreferBots,
                    (response) =>
                    {
						if(response.Error != null)
                        {
                             if(response.Error.ErrorCode == Errors.Games.UserHasBlockedYou.ErrorCode )
                             {
                                DomainEvents.Raise<AlertEvent>(new AlertEvent
                                {
                                    Title = LocalizationManager.GetString("CannotPlayBlockedTitle", "Blocked Request", "Shown when a game has failed to be created after the user tries to play against a user who has blocked him."),
                                    Message = StringExtensions.LeanFormat(LocalizationManager.GetString("CannotPlayBlockedMessage", "~ has blocked game requests from you.", "Shown when a game has failed to be created after the user tries to start a game with a user who has blocked him."), new object[] { opponentName }),
                                    OnDismiss = () => 
                                    {
                                        onComplete(Errors.Games.UserHasBlockedYou, null);
                                    }
                                });
                             }
                             else
                             {
                                DomainEvents.Raise<AlertEvent>(new AlertEvent
                                {
                                    Title = LocalizationManager.GetString("CreateGameErrorTitle", "Sorry!", "Shown as the title of a popup message when there's an error creating a game for a particular opponent id"),
                                    Message = LocalizationManager.GetString("CreateGameErrorMessage", "We ran into an error while creating your game on our servers. Please try again in a moment.", "Shown as the body of a popup message when there's an error creating a game for a particular opponent id")
                                });
                             }
                        }
                        else
                        {
                            DomainEvents.Raise<PvPGameStartedEvent>(new PvPGameStartedEvent());

                            Game game = null;
                            if (response.Data.Game != null)
                            {
                                game = new Game(response);
                                UpdateGameSummary(game);
                            }
                            onComplete(response.Error, game);
                        }
                    });
            NetworkService.QueueNetworkRequest(request);
        }

		/// <summary>
		/// Every error path here calls onComplete when its alert is dismissed: CannotPlaySelf,
		/// UserHasBlockedYou, or OpponentNameNotFound for any other error code. A success with null
		/// data logs a warning and reports DoesntHaveGame.
		/// </summary>
		public virtual void CreateGame(string usernameToSearchFor, Action<Error, Game> onComplete, StartContext startContext = StartContext.Button)
		{
            var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>()
				.CreatePvpBuddyGame(usernameToSearchFor, startContext, false,
                    (gameResponse) => 
				{
                    if (gameResponse.Error != null)
                    {
                        if(gameResponse.Error.ErrorCode == Errors.Games.CannotPlaySelf.ErrorCode)
                        {
                           DomainEvents.Raise<AlertEvent>(new AlertEvent
                           {
                               Title = LocalizationManager.GetString("CannotPlaySelfTitle", "Unable to Start Game", "Shown when a game has failed to be created after the user tries to play himself."),
                               Message = LocalizationManager.GetString("CannotPlaySelfMessage", "You cannot start a game with yourself.", "Shown when a game has failed to be created after the user tries to start a game with himself."),
                               OnDismiss = () => 
                               {
                                    onComplete(Errors.Games.CannotPlaySelf, null);
                               }
                           });
                        }
                        else if (gameResponse.Error.ErrorCode == Errors.Games.UserHasBlockedYou.ErrorCode)
                        {
                            DomainEvents.Raise<AlertEvent>(new AlertEvent
                           {
                               Title = LocalizationManager.GetString("CannotPlayBlockedTitle", "Blocked Request", "Shown when a game has failed to be created after the user tries to play against a user who has blocked him."),
                               Message = StringExtensions.LeanFormat(LocalizationManager.GetString("CannotPlayBlockedMessage", "~ has blocked game requests from you.", "Shown when a game has failed to be created after the user tries to start a game with a user who has blocked him."), new object[] { usernameToSearchFor }),
                               OnDismiss = () => 
                               {
                                    onComplete(Errors.Games.UserHasBlockedYou, null);
                               }
                           });
                        }
                        else
                        {
                            DomainEvents.Raise<AlertEvent>(new AlertEvent
                            {
                                Title = LocalizationManager.GetString("FindUsernameErrorTitle", "User Not Found", "Shown when a game has failed to be created after a username is inputted"),
                                Message = string.Format(LocalizationManager.GetString("FindUsernameErrorMessage", "We could not find a user named: {0}. Please check spelling and try again.", "Shown when a game has failed to be created after a username is inputted."), usernameToSearchFor),
                                OnDismiss = () =>
                                {
                                    onComplete(Errors.Games.OpponentNameNotFound, null);
                                }
                                
                            });
                        }
                    }
                    else
                    {
						if(gameResponse.Data != null)
						{
				            DomainEvents.Raise<PvPGameStartedEvent>(new PvPGameStartedEvent());

				             var game = new Game(gameResponse);
				             UpdateGameSummary(game);
				             onComplete(null, game);
						}
						else
						{
							UnityEngine.Debug.LogWarning("Got response with null data");	
							onComplete(Errors.Games.DoesntHaveGame, null);
						}

					}
                });
            
            NetworkService.QueueNetworkRequest(request);
		}
		
		/// <summary>
		/// Same reply handling as the id-based CreateGame, with null as the request's first
		/// argument.
		/// </summary>
		public virtual void CreateMatchOfTheDayGame(int opponentUserId, StartContext startContext, Action<Error, Game> onComplete, string opponentName = null)
        {
			var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().CreateMatchOfTheDayGame(null, opponentUserId, startContext, false,
                    (response) =>
                    {
						if(response.Error != null)
                        {
                             if(response.Error.ErrorCode == Errors.Games.UserHasBlockedYou.ErrorCode )
                             {
                                DomainEvents.Raise<AlertEvent>(new AlertEvent
                                {
                                    Title = LocalizationManager.GetString("CannotPlayBlockedTitle", "Blocked Request", "Shown when a game has failed to be created after the user tries to play against a user who has blocked him."),
                                    Message = StringExtensions.LeanFormat(LocalizationManager.GetString("CannotPlayBlockedMessage", "~ has blocked game requests from you.", "Shown when a game has failed to be created after the user tries to start a game with a user who has blocked him."), new object[] { opponentName }),
                                    OnDismiss = () => 
                                    {
                                        onComplete(Errors.Games.UserHasBlockedYou, null);
                                    }
                                });
                             }
                             else
                             {
                                DomainEvents.Raise<AlertEvent>(new AlertEvent
                                {
                                    Title = LocalizationManager.GetString("CreateGameErrorTitle", "Sorry!", "Shown as the title of a popup message when there's an error creating a game for a particular opponent id"),
                                    Message = LocalizationManager.GetString("CreateGameErrorMessage", "We ran into an error while creating your game on our servers. Please try again in a moment.", "Shown as the body of a popup message when there's an error creating a game for a particular opponent id")
                                });
                             }
                        }
                        else
                        {
                            DomainEvents.Raise<PvPGameStartedEvent>(new PvPGameStartedEvent());

                            Game game = null;
                            if (response.Data.Game != null)
                            {
                                game = new Game(response);
                                UpdateGameSummary(game);
                            }
                            onComplete(response.Error, game);
                        }
                    });
            NetworkService.QueueNetworkRequest(request);
		}

		/// <summary>
		/// Errors show only the generic alert, without calling onComplete. Successes raise
		/// PvPGameStartedEvent and pass back the game, which is null if the reply had none.
		/// </summary>
		public virtual void CreateRandomGame(StartContext startContext, bool isBot, bool isTutorial, Action<Error, Game> onComplete)
		{
            var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().CreateRandomGame(startContext, isBot, isTutorial, 
				(response) =>
                {
                    if(response.Error != null)
                    {
                        DomainEvents.Raise<AlertEvent>(new AlertEvent
                        {
                            Title = LocalizationManager.GetString("CreateGameErrorTitle", "Sorry!", "Shown as the title of a popup message when there's an error creating a game for a particular opponent id"),
                            Message = LocalizationManager.GetString("CreateGameErrorMessage", "We ran into an error while creating your game on our servers. Please try again in a moment.", "Shown as the body of a popup message when there's an error creating a game for a particular opponent id")
                        });
                    }
                    else
                    {
                        DomainEvents.Raise<PvPGameStartedEvent>(new PvPGameStartedEvent());

                        Game game = null;
                        if (response.Data.Game != null)
                        {
                            game = new Game(response);
                            UpdateGameSummary(game);
                        }
                        onComplete(response.Error, game);
					}
                });
            
            NetworkService.QueueNetworkRequest(request);
		}

        /// <summary>
        /// A known id is updated in place field by field, so the cached instance keeps its identity
        /// and an entity change is raised for it. An unknown id gets a new summary built from the
        /// game, with tournament fields copied only when TournamentType is set. Both branches then
        /// save the full list and raise "Games".
        /// </summary>
        public void UpdateGameSummary(Game game)
        {
            GameInfoDto gameInfo = null;
            if (this._gameSummariesById.TryGetValue(game.GameId, out gameInfo))
            {
                gameInfo.LastMove = game.LastMove;
                gameInfo.LastMoveDate = game.LastMoveDate;
                gameInfo.Expiration = game.Expiration;
                gameInfo.GameOverDate = game.GameOverDate;
                gameInfo.IsRanked = game.IsRanked;
                gameInfo.LastRoll = game.LastRoll;
                gameInfo.PhantomUserId = game.PhantomUserId;
                gameInfo.PhantomUserType = game.PhantomUserType;
                gameInfo.ResigningPlayerId = game.ResigningPlayerId;
                gameInfo.SitAndGoRoomId = game.SitAndGoRoomId;
                gameInfo.SitAndGoTierId = game.SitAndGoTierId;
                gameInfo.Status = game.Status;
                gameInfo.TimeLimitLastTurnDate = game.TimeLimitLastTurnDate;
                gameInfo.TurnTimeLimitMinutes = game.TurnTimeLimitMinutes;
                gameInfo.WinningPlayerId = game.WinningPlayerId;

                // Player1's turn count is copied only when both summary and game have a Player1
                // and the game's player state is present.
                if (gameInfo.Player1 != null && game.Player1 != null && game.Player1.State != null) {
                    gameInfo.Player1.TurnCount = game.Player1.State.TurnCount;
                }
                
                // IsYourTurn is recomputed from the game's current player compared with the
                // signed-in user, not copied from the game.
                gameInfo.IsYourTurn = game.CurrentPlayerId == CommonServiceFactory.GetService<UserService>().User.Id;
                
                gameInfo.FetchClientFields();
                Entities<GameInfoDto>.RaiseEntityChanged(gameInfo);
            }
            else
            {
                var newGameInfo = new GameInfoDto(game);

                if (game.TournamentType != null)
                {
                    newGameInfo.TournamentType = game.TournamentType;
                    newGameInfo.TournamentId = game.TournamentId;
                }
                newGameInfo.IsYourTurn = game.CurrentPlayerId == CommonServiceFactory.GetService<UserService>().User.Id;
                newGameInfo.Populate();

				newGameInfo.FetchClientFields();
                _gameSummariesById[game.GameId] = newGameInfo;
            }

            LocalStorage.SaveObjectAsync(GameSummariesFilename, new List<GameInfoDto>(this._gameSummariesById.Values));
            RaisePropertyChanged("Games");
        }

        /// <summary>
        /// In-memory merge only, with no save and no notification; callers that need either do it
        /// themselves. A new id stores the passed instance, and a known id has its fields copied
        /// onto the cached one.
        /// </summary>
        private void UpdateGameSummary(GameInfoDto gameSummary)
        {
            if (this._gameSummariesById == null)
            {
                this._gameSummariesById = new Dictionary<string, GameInfoDto>();
            }

            GameInfoDto gameInfo = null;
            if (!_gameSummariesById.TryGetValue(gameSummary.GameId, out gameInfo))
            {
                gameInfo = gameSummary;
                _gameSummariesById[gameSummary.GameId] = gameInfo;
            }
            else
            {
                gameSummary.MemberwiseCloneTo(gameInfo);
            }
        }
        
        /// <summary>
        /// Summary cache file, combined with the platform's persistent data path on each access.
        /// </summary>
        private string GameSummariesFilename
        {
            get { return Path.Combine(IOUtility.PersistentDataPath, @"GameSummaries-v3.dat"); }
        }

        /// <summary>
        /// Local-game cache file, read by LoadCachedLocalGames and written by
        /// UpdateCachedLocalGame.
        /// </summary>
        private string LocalGamesFilename
        {
            get { return Path.Combine(IOUtility.PersistentDataPath, @"LocalGames-v4.dat"); }
        }

        /// <summary>
        /// Roll-progress cache file, written after each roll add or remove.
        /// </summary>
        private string GameRollsDataFilename
        {
            get { return Path.Combine(IOUtility.PersistentDataPath, @"GameRollsData-v3.dat"); }
        }
        
        /// <summary>
        /// Nudge-time cache file, written by SaveNudgeStatuses.
        /// </summary>
        private string GameNudgeStatusesFilename
        {
            get { return Path.Combine(IOUtility.PersistentDataPath, @"GameNudgeStatuses-v1.dat"); }
        }

        /// <summary>
        /// The summary is removed from memory only after the server accepts; the summary file is
        /// not rewritten here. The callback, if given, gets the reply whether or not it succeeded.
        /// </summary>
        public void HideGame(string gameId, Action<Response> callback)
        {
            var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().HideGame(gameId, (response) =>
            {
                if (response.Error == null)
                {
                    _gameSummariesById.Remove(gameId);
                    RaisePropertyChanged("Games");
                }

                if (callback != null)
                {
                    callback(response);
                }
            });
            NetworkService.QueueNetworkRequest(request);
        }
        
        /// <summary>
        /// Console command that logs an error through Unity's Debug.LogError.
        /// </summary>
        [CommandHandler(Name="error", Description="Simulate an exception")]
        public void TestError()
        {
            Debug.LogError("Something bad happened!");
        }

        /// <summary>
        /// Console command that logs one line per cached summary, local ones included.
        /// </summary>
        [CommandHandler(Name="logallgames", Description="Print all game summaries to the console")]
        public void LogAllGames()
        {
            foreach (var summary in _gameSummariesById.Values)
            {
                Debug.Log(string.Format("[GameInfoDto] GameId={0} OpponentName={1} IsGameOver={2} LastMove={3} LastMoveDate={4}", summary.GameId, summary.OpponentName, summary.IsGameOver, summary.LastMove, summary.LastMoveDate));
            }
        }

        /// <summary>
        /// Console command that fetches a game by id and shows it on the PvP board. An error, or a
        /// null game without an error, shows the open-game error alert instead.
        /// </summary>
        [CommandHandler(Name = "loadpvpgame", Description = "load the pvp game of the given id, NOTE: Only works on pvp games")]
        public void LoadPVPGame(string gameId)
        {
            this.DownloadGame(gameId, (error, game) =>
            {
                if (error != null || game == null)
                {
                    if (game == null)
                    {
                        Debug.LogWarning("Null received for GetGame even though there was no error reported");
                    }

                    DomainEvents.Raise<AlertEvent>(new AlertEvent()
                    {
                        Title = LocalizationManager.GetString("OpenGameErrorTitle"),
                        Message = LocalizationManager.GetString("OpenGameErrorMessage")
                    });
                }
                else
                {
                    CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel(gameboardView =>
                    {
                        gameboardView.Game = game;
                        gameboardView.Show(false);
                    });
                }
            });
        }

        /// <summary>
        /// Refuses with an alert, calling callbackDismiss, when a player is missing, the status is
        /// DoesntHaveGame or the game is waiting for a player. Otherwise it asks for confirmation;
        /// declining calls callbackDismiss and accepting records the resignation.
        /// </summary>
        public void ForfeitGame(Game _game, Action<Game> callback = null, Action callbackDismiss = null)
        {
            var tournamentGameWaitingToStart = _game.Status == GameStatus.WaitingForPlayer;

            if (_game.Player1 == null || _game.Player2 == null || _game.Status == GameStatus.DoesntHaveGame || tournamentGameWaitingToStart)
            {
                DomainEvents.Raise<AlertEvent>(new AlertEvent()
                {
                    Title = LocalizationManager.GetString("CantForfeitYetTitle", "Oops...", "The title of an alert dialog that is shown when the user tries to forfeit prematurely"),
                    Message = LocalizationManager.GetString("CantForfeitYetMessage", "You cannot forfeit until both parties have accepted the game", "The body of an alert dialog that is shown when the user tries to forfeit prematurely"),
                });
                
                if (callbackDismiss != null)
                {
                    callbackDismiss();
                }
                return;
            }
            
            DomainEvents.Raise<AlertEvent>(new AlertEvent()
            {
                Title = LocalizationManager.GetString("ForfeitConfirmDialogTitle", "Forfeiting", "Shown as the title of the confirm dialog to forfeit a match"),
                Message = LocalizationManager.GetString("ForfeitConfirmDialogMessage", "Are you sure you want to forfeit the game?", "Shown as the message of the confirm dialog to forfeit a match"),
                ActionLabel = LocalizationManager.GetString("Yes", "Yes", "Used on confirm dialogs to accept"),
                DeclineLabel = LocalizationManager.GetString("No", "No", "Used on confirm dialogs to decline"),
				OnAccept = () => {
					int currentUserId = CommonServiceFactory.GetService<UserService>().User.Id;
					_game.ResigningPlayerId = currentUserId;
					_game.LastMoveDate = NetworkService.ApproximateServerTime;
					_game.Status = GameStatus.ResigningPlayerQuit;
					// The winner is whichever of the two players is not the current user.
					_game.WinningPlayerId = _game.Player1.UserId == currentUserId ? _game.Player2.UserId : _game.Player1.UserId;

					// Local games never reach the server; the result is written to the local cache
					// with the forfeit flag and the callback gets the changed game right away.
					if(_game.IsLocalGame() == true)
					{
                        _game.GameOverDate = NetworkService.ApproximateServerTime;
                        // For local games the ids are reset by whose turn it is. If the current
                        // player is the user with id 7, ResigningPlayerId becomes 7 and
                        // WinningPlayerId -1; otherwise resigning becomes -1 and winning 7.
                        _game.ResigningPlayerId = _game.CurrentPlayerId == Singleton<UserService>.Instance.User.Id ? Singleton<UserService>.Instance.User.Id : -1;
                        _game.WinningPlayerId = _game.CurrentPlayerId == Singleton<UserService>.Instance.User.Id ? -1 : Singleton<UserService>.Instance.User.Id;

						UpdateCachedLocalGame(_game, true);
						if(callback != null)
						{
							callback(_game);
						}
						return;
					}
					
					// Sent as a resigning turn, not declined and without a bonus roll. SubmitTurn
					// already updates the summary on success, and this callback updates it once
					// more before handing back the game.
					SubmitTurn(_game, false, true, false, false, (error, updatedGame) => {
						// On error only the alert is shown; callback is not called.
						if(error != null)
						{
							DomainEvents.Raise<AlertEvent>(new AlertEvent()
						    {
						        Title = LocalizationManager.GetString("SubmitTurnError", "Unable to Submit Turn", "Shown when there is a server error submitting a turn from the game board"),
						        Message = LocalizationManager.GetString("SubmitTurnErrorMessage", "We ran into an error while submitting your turn. Please try again in a moment.", "This message is called when an error is recieved while submitting a turn.")
						    });
						}
						else
						{
							UpdateGameSummary(updatedGame);
							if(callback != null)
							{
								callback(updatedGame);
							}
						}
					});
				},
                
                OnDismiss = () => {
                    
                    // Declining the confirmation, like the early refusal above, reports back
                    // through callbackDismiss only.
                    if (callbackDismiss != null) {
                        callbackDismiss();
                    }
                },
				IsConfirm = true,
                CustomData = new CustomAlertPayload(
                    _game.IsGiftingGame ? CustomAlertPayload.AlertType.GiftForfeit : CustomAlertPayload.AlertType.Default,
                    new Dictionary<string, object>{
                        {"IsGiftGameForfeit", _game.IsGiftingGame },
                        {"IsGiftGameRecipientPlayer", (_game.Player1.UserId != CommonServiceFactory.GetService<UserService>().User.Id)}
                    })
            });
        }
    }
}
