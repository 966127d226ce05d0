/*
 * Loads and tracks the client's sit-and-go data: the tournament tiers, the player's entries, the
 * recent entries and the player's stats, and opens the views that show them. Start registers the
 * instance, waits for services and authentication, then reads three cache files; each cache
 * callback then asks the server for fresh data. Server responses rebuild the in-memory
 * dictionaries, are saved back to the same files and raise property-changed notifications. Push
 * messages and deep links lead to the standings view, the details view or game creation. Most
 * navigation methods do nothing until the first successful tier fetch sets the ready flag.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using Dice.Client;
using Dice.Client.Modules.Networking;
using Dice.Client.Modules.Localization;

[RegisteredSingleton]
public class FastPlayManager : PropertyNotifyingMonoBehaviour
{
    /// <summary>
    /// Built again on every access; LoadCachedFastPlay reads this path and UpdateFastPlay writes
    /// it, so the reader and the writer always agree on the file.
    /// </summary>
    private string CachedFastPlayFilename
    {
        get
        {
            return Path.Combine(IOUtility.PersistentDataPath, "FastPlay-v2.dat");
        }
    }

    private string CachedPlayerEntriesFilename
    {
        get
        {
            return Path.Combine(IOUtility.PersistentDataPath, "PlayerEntries-v2.dat");
        }
    }

    private string CachedRecentPlayerEntriesFilename
    {
        get
        {
            return Path.Combine(IOUtility.PersistentDataPath, "RecentPlayerEntries-v2.dat");
        }
    }

	/// <summary>
	/// PlayerPrefs key holding the last non-null Version seen in a player entries response; Start
	/// reads it back into _playerEntriesVerison.
	/// </summary>
	private const string _playerEntriesVerisonPrefsKey = "PlayerEntries.Version";
	private const string _recentPlayerEntriesVerisonPrefsKey = "RecentPlayerEntries.Version";

    /// <summary>
    /// Tier that the details, leaderboard and standings views are opened for; the Enter and Swap
    /// methods set it, and it can be null when a standings tier id is unknown.
    /// </summary>
    private SitAndGoTierModel _currentFastPlay;
    /// <summary>
    /// Tiers keyed by TierMetadata.TierId and rebuilt as a whole by HandleGetFastPlayResponse.
    /// </summary>
    private Dictionary<int, SitAndGoTierModel> _SitAndGoTiers = new Dictionary<int, SitAndGoTierModel>();

    /// <summary>
    /// Player entries keyed by RoomId; when two entries share a RoomId, the later one replaces the
    /// earlier.
    /// </summary>
    private Dictionary<string, SitAndGoPlayerModel> _playerEntries = new Dictionary<string, SitAndGoPlayerModel>();
    /// <summary>
    /// Recent entries keyed by RoomId; push messages find the room they name through
    /// GetModelForRoomId.
    /// </summary>
    private Dictionary<string, SitAndGoPlayerModel> _recentPlayerEntries = new Dictionary<string, SitAndGoPlayerModel>();

    private SitAndGoTierModel _currentTournament { get; set; }
    public SitAndGoTierModel CurrentTournament { get {return _currentTournament; } set {_currentTournament = value; }}

    /// <summary>
    /// Set together with _currentFastPlay by EnterFastPlayStandings and SwapToFastPlayStandings.
    /// </summary>
    private SitAndGoPlayerModel _currentStandings {get; set;}
    public SitAndGoPlayerModel CurrentStandings { get {return _currentStandings; } set {_currentStandings = value; }}

    private StatsResponse _stats;

    /// <summary>
    /// Becomes true only after a successful server tier fetch, never after a cache load alone, and
    /// nothing here sets it back to false.
    /// </summary>
    private bool _fastPlayReady;

	private string _playerEntriesVerison;
	private string _recentPlayerEntriesVerison;

    /// <summary>
    /// Runs as a Unity coroutine, so the yield below pauses setup without blocking the frame.
    /// </summary>
    private IEnumerator Start()
    {
        // Registers before the wait so that other services can resolve this manager while it is
        // still waiting for authentication.
        CommonServiceFactory.Register<FastPlayManager>(this);

		// With a null default, a missing key leaves the version null.
		_playerEntriesVerison = PlayerPrefs.GetString(_playerEntriesVerisonPrefsKey, null);
		_recentPlayerEntriesVerison = PlayerPrefs.GetString(_recentPlayerEntriesVerisonPrefsKey, null);
    
        var authManager = CommonServiceFactory.GetService<AuthenticationManager>();
        // WaitWhile checks the condition every frame and resumes only once services are
        // initialized and authentication reports ready to play.
        yield return new WaitWhile(() => (!AppConfig.IsTorneVikServicesInitialized || !authManager.IsReadyToPlay));

        // Each cache load shows stored data first; its callback then queues a server request that
        // replaces it, so cached content can briefly be stale.
        LoadCachedFastPlay();
        LoadCachedPlayerEntries();
        LoadCachedRecentPlayerEntries();
        GetPlayerStats();
    
        // Only push messages that opened the app and carry SitAndGoResults with params are handled
        // here.
        DomainEvents.RegisterDomainEventHandler<PushMessageReceivedEvent>(evt =>
        {
            if (evt.IsFromAppOpen && evt.Message.Type == PushMessageType.SitAndGoResults && evt.Message.Params != null)
            {
                // The refresh requests are only queued here, so the lookup below reads the recent
                // entries already in memory, not the refreshed ones.
                UpdateAll(true);
                object roomIdObj = null;
                if (evt.Message.Params.TryGetValue("roomId", out roomIdObj))
                {
                    SitAndGoPlayerModel playerModel = GetModelForRoomId(roomIdObj.ToString());
                    if (playerModel != null)
                    {
                        // Returns without navigating if no tier fetch has succeeded yet.
                        EnterFastPlayStandings(playerModel);
                    }
                    else
                    {
                        Debug.LogWarning("RoomId [" + roomIdObj + "] not found!");
                    }
                }

            }
        });

        // Deep links on host "game" are matched case-insensitively on path: "/fastPlay/open" shows
        // a tier's details and "/fastPlay/enter" starts creating a game for it.
        DomainEvents.RegisterDomainEventHandler<DeepLinkRequestedEvent>(e =>
        {
            if (e.Uri.Host == "game" && e.Uri.AbsolutePath.Equals("/fastPlay/open", StringComparison.InvariantCultureIgnoreCase))
            {
                string tierIdString;
                if (e.QueryParameters.TryGetValue("tierid", out tierIdString))
                {

                    // A tierid of "12" parses to 12 and goes on to the lookup; "abc" fails to
                    // parse and only logs a warning.
                    int tierId = 0;
                    if (!Int32.TryParse(tierIdString, out tierId))
                    {
                        Debug.LogWarning("FastPlay tierId in deeplink couldn't be parsed as a number");
                    }
                    else
                    {
                        var tier = GetModelForTierId(tierId);
                        if (tier == null)
                        {
                            Debug.LogWarning("Deeplink requested for tier that doesn't exist");
                        }
                        else
                        {
                            // This overload also returns silently while FastPlayReady is false.
                            EnterFastPlayDetails(tier);
                        }
                    }
                }
            } 
            else if (e.Uri.Host == "game" && e.Uri.AbsolutePath.Equals("/fastPlay/enter", StringComparison.InvariantCultureIgnoreCase))
            {
                string tierIdString;
                if (e.QueryParameters.TryGetValue("tierid", out tierIdString))
                {

                    int tierId = 0;
                    if (!Int32.TryParse(tierIdString, out tierId))
                    {
                        Debug.LogWarning("FastPlay tierId in deeplink couldn't be parsed as a number");
                    }
                    else
                    {
                        var tier = GetModelForTierId(tierId);
                        // TierMetadata is checked as well because the call below reads TierId from
                        // it.
                        if (tier == null || tier.TierMetadata == null)
                        {
                            Debug.LogWarning("Deeplink requested for tier that doesn't exist");
                        }
                        else
                        {
                            // Passes the tier's next entry quantity and commodity key, so the
                            // inventory balance check in CreateFastPlayGame applies to deep-link
                            // entries too.
                            CreateFastPlayGame(tier.TierMetadata.TierId, tier.NextEntryCommodityQuantity, tier.NextEntryCommodityKey, StartContext.DeepLinkHandler);
                        }
                    }
                }
            }
        }
        );
    }

	/// <summary>
	/// Queues four independent requests; their responses can arrive in any order, and forceUpdate
	/// makes both entry fetches raise PlayerEntriesChangedEvent.
	/// </summary>
	private void UpdateAll(bool forceUpdate)
	{
		UpdateFastPlay();
		GetPlayerEntries(null, forceUpdate);
		GetRecentPlayerEntries(null, forceUpdate);
		GetPlayerStats();
	}

    public bool FastPlayReady { get { return _fastPlayReady; } }

    public SitAndGoTierModel CurrentFastPlay { get   {  return _currentFastPlay; } }

    // Allows games list to create it and avoid the bool dance.
    public IEnumerable<SitAndGoTierModel> FastPlayTiers
    {
        // Yields the live dictionary values, so the dictionary must not be rebuilt by a response
        // while a caller is still enumerating.
        get {
            foreach ( var tier in _SitAndGoTiers.Values)
            {
                yield return tier;
            }
        }
    }

    /// <summary>
    /// Returns null for an unknown id, which is always the case before any tiers have loaded.
    /// </summary>
    public SitAndGoTierModel GetModelForTierId(int tierId)
    {
        SitAndGoTierModel tier;

        if ( _SitAndGoTiers.TryGetValue(tierId, out tier))
            return tier;
        else
            return null;
    }

    /// <summary>
    /// Searches only the recent entries, not _playerEntries; a null or empty roomId logs a warning
    /// and returns null.
    /// </summary>
    public SitAndGoPlayerModel GetModelForRoomId(string roomId)
    {
        SitAndGoPlayerModel model = null;

        if (! string.IsNullOrEmpty(roomId))
            _recentPlayerEntries.TryGetValue(roomId, out model);
        else
            Debug.LogWarning("Empty roomId passed to GetModelForRoomId - ignoring");

        return model;
    }

    public IEnumerable<SitAndGoPlayerModel> RecentEntries
    {
        get 
        {
            foreach (var entry in _recentPlayerEntries.Values)
                yield return entry;
        }
    }

    /// <summary>
    /// Picks the tier with the smallest grand prize; the strict comparison keeps the first one seen
    /// on ties. With prizes 500, 100, 100 the first 100 tier wins, and with no tiers the result is
    /// null.
    /// </summary>
    public SitAndGoTierModel GetLobbyEntryTier()
    {
        SitAndGoTierModel lowestTier = null;

        // Works on a copy of the values taken at the moment of the call.
        var tiers = new List<SitAndGoTierModel> (_SitAndGoTiers.Values);
        if (tiers != null && tiers.Count > 0)
        {
            foreach (var tier in tiers)
            {
                if (lowestTier == null || lowestTier.TierMetadata.GetGrandPrizeQuantity() > tier.TierMetadata.GetGrandPrizeQuantity())
                    lowestTier = tier;
            }
        }
        return lowestTier;
    }   
    
    private void LoadCachedFastPlay()
    {
        // A null result from storage skips applying the cache, but the server fetch below runs
        // either way.
        LocalStorage.GetObjectAsync<SitAndGoListModel>(CachedFastPlayFilename, cachedFastPlays =>
        {
            if (cachedFastPlays != null)
            {
                HandleGetFastPlayResponse(cachedFastPlays);
            }

            UpdateFastPlay();
        });
    }

    private void LoadCachedPlayerEntries()
    {
        LocalStorage.GetObjectAsync<SitAndGoPlayerEntriesModel>(CachedPlayerEntriesFilename, cachedPlayerEntries =>
        {
            if (cachedPlayerEntries != null)
            {
                HandleGetPlayerEntriesResponse(cachedPlayerEntries);
            }

            // forceUpdate true makes a successful fetch raise PlayerEntriesChangedEvent.
            GetPlayerEntries(null, true);
        });
    }   

    private void LoadCachedRecentPlayerEntries()
    {
        LocalStorage.GetObjectAsync<SitAndGoPlayerEntriesModel>(CachedRecentPlayerEntriesFilename, cachedPlayerEntries =>
        {
            if (cachedPlayerEntries != null)
            {
                HandleGetRecentPlayerEntriesResponse(cachedPlayerEntries);
            }

            GetRecentPlayerEntries(null, true);
        });
    }   

    private void HandleGetFastPlayResponse(SitAndGoListModel data)
    {
        // Cleared first so that tiers missing from the new data disappear; a null or empty list
        // leaves no tiers, yet listeners are still notified.
        _SitAndGoTiers.Clear();
        if (data.ActiveTiers != null && data.ActiveTiers.Count > 0)
        {
            for ( int i = 0; i< data.ActiveTiers.Count; i++)
                _SitAndGoTiers[data.ActiveTiers[i].TierMetadata.TierId] = data.ActiveTiers[i];
        }

        RaisePropertyChanged("FastPlayTiers");
    }

    private void HandleGetPlayerEntriesResponse(SitAndGoPlayerEntriesModel data)
    {
        // A null Version keeps the previously stored version rather than clearing it.
        if (data.Version != null)
        {
			_playerEntriesVerison = data.Version;
			PlayerPrefs.SetString(_playerEntriesVerisonPrefsKey, _playerEntriesVerison);
		}

		// No property-changed notification is raised here; listeners get PlayerEntriesChangedEvent
		// from GetPlayerEntries when forceUpdate is set.
		_playerEntries.Clear();
        if (data.Entries != null)
        {
            foreach (var item in data.Entries)
            {
                _playerEntries[item.RoomId] = item;
            }
        }
    }

    private void HandleGetRecentPlayerEntriesResponse(SitAndGoPlayerEntriesModel data)
    {
        if (data.Version != null)
        {
			_recentPlayerEntriesVerison = data.Version;
			PlayerPrefs.SetString(_recentPlayerEntriesVerisonPrefsKey, _recentPlayerEntriesVerison);
		}

		_recentPlayerEntries.Clear();
        if (data.Entries != null)
        {
            foreach (var item in data.Entries)
            {
                _recentPlayerEntries[item.RoomId] = item;
            }
        }

        // Notifies listeners bound to RecentEntries, even when the list came from the cache.
        RaisePropertyChanged("RecentEntries");
    }

    public void UpdateFastPlay(Action onComplete = null)
    {
        var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetFastPlayTiers(response =>
        {
            // On failure the existing tiers and the ready flag stay as they are; onComplete runs
            // on success and on failure alike.
            if (response == null || response.Error != null)
            {
                if (response == null)
                    Debug.LogWarning("GetFastPlayTiers response is null!");
                else
                    Debug.LogWarning("Failed to get fast play tiers for user: " + response.Error);
            }
            else
            {
                HandleGetFastPlayResponse(response.Data);
                // The save is not awaited, so the next cache load reads whatever was last written.
                LocalStorage.SaveObjectAsync(CachedFastPlayFilename, response.Data);

                _fastPlayReady = true;
                // Raised again after the flag is set so that listeners checking FastPlayReady see
                // true.
                RaisePropertyChanged("FastPlayTiers");
            }

            if (onComplete != null)
                onComplete();

        });

        NetworkService.QueueNetworkRequest(request);
    }

    public void CreateFastPlayGame(int SitAndGoTierId, int expectedEntryCost, string expectedCommodityKey, StartContext startContext)
    {        
        // A zero cost skips the balance check. With cost 50 and balance 30, shortBy is 20: the
        // event reports it, the insufficient-inventory popup points to the store, and no create
        // request is sent.
        if (expectedEntryCost != 0)
        {
            int currentBalance = CommonServiceFactory.GetService<InventoryService>().Inventory.GetQuantity(expectedCommodityKey);

            if (currentBalance < expectedEntryCost) //Balance is not enough to play the tier, show popup
            {
                int shortBy = expectedEntryCost - currentBalance;

                DomainEvents.Raise(new EventNeedsInventoryEvent
                {
                    Context = "FastPlay",
                    CostKey = expectedCommodityKey,
                    CostQuantity = expectedEntryCost,
                    CostShortBy = shortBy
                });

                InsufficientInventoryViewModel.Show(
                    quantityLacking: shortBy,
                    commodityKeyLacking: expectedCommodityKey,
                    actionText: LocalizationManager.GetString("InsufficientFastPlayInventoryAction", "enter this tournament",
                        "Shown as the action text when the user doesn't have enough inventory to enter a Sit-And-Go tournament"),
                    storefront: "BonusRollStore"
                );
            }
            else //Create game
            {
                RequestCreateFastPlayGame(SitAndGoTierId, expectedEntryCost, expectedCommodityKey, startContext);
            }
        }
        else //Create game
      {
            RequestCreateFastPlayGame(SitAndGoTierId, expectedEntryCost, expectedCommodityKey, startContext);
        }
    }

    private void RequestCreateFastPlayGame(int SitAndGoTierId, int expectedEntryCost, string expectedCommodityKey, StartContext startContext)
    {
        // The popup and the fullscreen transition are released in the response callback on both
        // success and failure paths.
        var popup = new IndeterminateOperationPopup();

        DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.In));

        var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().CreateFastPlayGame(SitAndGoTierId, expectedEntryCost, expectedCommodityKey, startContext,
            response =>
            {
                DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.Out));
                popup.ReleaseReservation();

                // A failed request shows a generic alert and is not retried.
                if (response == null || response.Error != null)
                {
                    DomainEvents.Raise(new Dice.Client.Modules.UI.AlertEvent {
                        Title = LocalizationManager.GetString(
                            "CreateGameErrorTitle",
                            "Sorry!",
                            "Shown as the title of a popup message when there's an error creating a game for a particular opponent id"),
                        Message = LocalizationManager.GetString(
                            "CreateGameErrorMessage",
                            "We ran into an error while creating your game on our servers. Please try again in a moment.",
                            "Shown as the body of a popup message when there's an error creating a game for a particular opponent id")
                    });
                }
                else
                {
                    DomainEvents.Raise(new FastPlayEnteredEvent() {Cost = expectedEntryCost});

                    // Deducts the cost locally so the shown balance drops right away; this is
                    // skipped for free entries or a null commodity key.
                    if (expectedEntryCost > 0 && expectedCommodityKey != null)  // Subtract the inventory cost so the player can keep playing without exiting SNG
                    {
                        CommonServiceFactory.GetService<InventoryService>().AdjustInventoryLocally(expectedCommodityKey, -1 * expectedEntryCost);
                    }

                    // Refreshes the tier list after an entry so tier data is fetched again from
                    // the server.
                    CommonServiceFactory.GetService<FastPlayManager>().UpdateFastPlay();

                    var viewModelLoader = CommonServiceFactory.GetService<Dice.Client.GameboardsLoader>();
                    // The Game is built from the create response and stored in the games summary
                    // before the gameboard gets it.
                    viewModelLoader.GetTournamentGameboardViewModel(gameboardView =>
                    {
                        //Create game from response, popuplate gameboard with the created game and show gameboard
                        var game = new Dice.Client.Modules.Game.Game(response);
                        CommonServiceFactory.GetService<Dice.Client.Modules.Game.GamesManager>().UpdateGameSummary(game);
                        gameboardView.Game = game;

                        // Games started from an app notification first pop the stack back to the
                        // main menu and then show the board with true; other contexts call Show
                        // with false.
                        if (startContext == StartContext.AppNotification)
                        {
                            CommonServiceFactory.GetService<RootViewStack>().Pop(CommonServiceFactory.GetService<Views>().MainMenu);
                            gameboardView.Show(true);
                        }
                        else
                        {
                            gameboardView.Show(false);
                        }
                    });
                }
            });

        NetworkService.QueueNetworkRequest(request);
    }

    /// <summary>
    /// Gets the player entries.
    /// </summary>
    /// <param name="roomId">Room identifier.</param>
    /// <param name="forceUpdate">If set to <c>true</c> force update.</param>
    public void GetPlayerEntries(string roomId, bool forceUpdate)
    {
        // A null roomId fetches the full list, which is stored and cached; with a room id the
        // response is not stored, though forceUpdate still raises the changed event.
        var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetFastPlayPlayerEntries(roomId, response =>
        {
            if (response == null || response.Error != null)
            {
                if (response == null)
                    Debug.LogWarning("GetFastPlayPlayerEntries response is null!");
                else
                    Debug.LogWarning("Could not get fast play player entries: " + response.Error);
            }
            else
            {
                if (roomId == null)
                {
                    HandleGetPlayerEntriesResponse(response.Data);
                    LocalStorage.SaveObjectAsync(CachedPlayerEntriesFilename, response.Data);
                }

                if (forceUpdate)
                {
                    DomainEvents.Raise(new PlayerEntriesChangedEvent());
                }
            }
        });

        NetworkService.QueueNetworkRequest(request);
    }

    public void GetRecentPlayerEntries(string version, bool forceUpdate, Action<bool> callback = null)
    {
        // The callback runs only on success; on failure it is never called.
        var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetFastPlayRecentPlayerEntries(version, response =>
        {
            if (response == null || response.Error != null)
            {
                if (response == null)
                    Debug.LogWarning("GetFastPlayRecentPlayerEntries response is null!");
                else
                    Debug.LogWarning("Could not get fast play recent player entries: " + response.Error);
            }
            else
            {
                // Passing version "7" while the server returns "7" skips the rebuild and the save;
                // "8" replaces the entries. A null version always replaces them.
                if ( version == null || version != response.Data.Version)
                {
                    HandleGetRecentPlayerEntriesResponse(response.Data);
                    LocalStorage.SaveObjectAsync(CachedRecentPlayerEntriesFilename, response.Data);
                }

                if (forceUpdate)
                {
                    DomainEvents.Raise(new PlayerEntriesChangedEvent());
                }

                // Raised even when the data was unchanged, so bound views always refresh after a
                // successful call.
                RaisePropertyChanged("RecentEntries");

                if (callback != null)
                {
                    callback(true);
                }
            }
        });

        NetworkService.QueueNetworkRequest(request);
    }

    public void HideStandings(string roomId)
    {
        // On success every list and the stats are refetched; a failure is only logged.
        var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().HideStandings(roomId, response =>
        {
            if (response == null || response.Error != null)
            {
                Debug.Log("Hide standings request failed");
            }
            else
            {
                UpdateAll(true);
            }
        });

        NetworkService.QueueNetworkRequest(request);
    }

    /// <summary>
    /// Returns true only when tiers are ready, the id parses and the tier exists; "abc" or an
    /// unknown id returns false with no navigation.
    /// </summary>
    public bool EnterFastPlayDetails(string tierId)
    {
        bool handled = false;

        if (FastPlayReady)
        {
            int tierIdInt;
            if (Int32.TryParse(tierId, out tierIdInt))
            {
                SitAndGoTierModel tournament = null;
                if ( _SitAndGoTiers.TryGetValue(tierIdInt, out tournament))
                {
                    _currentFastPlay = tournament;
                    CommonServiceFactory.GetService<RootViewStack>().Push(CommonServiceFactory.GetService<Views>().FastPlayDetailsView, false, true);
                    handled = true;
                }
            }
        }  
        return handled;
    }

    public void GetPlayerStats()
    {
        // Does nothing when no StatsManager is registered; otherwise it forces a fetch for the
        // current user and OnGetStats stores the result in Stats.
        StatsManager statsManager = CommonServiceFactory.GetService<StatsManager>();

        if (statsManager != null)
        {
            int playerId = CommonServiceFactory.GetService<UserService>().User.Id;
            statsManager.FetchStatsAndXp(playerId, force: true, callbackStats: OnGetStats);
        }
    }

    public void OnGetStats(StatsResponse stats)
    {
        Stats = stats;
    }

    public StatsResponse Stats { get {return _stats;} set {_stats = value;} }

    //    open details from new standings object(s)  
    public void EnterFastPlayDetails(SitAndGoTierModel tournament)
    {
        // Unlike the string overload, the tier passed in is not checked against the loaded tiers.
        if (! FastPlayReady )
            return;

        _currentFastPlay = tournament;
        CommonServiceFactory.GetService<RootViewStack>().Push(CommonServiceFactory.GetService<Views>().FastPlayDetailsView, false, true);
    }

    /// <summary>
    /// Enters the fast play standings.
    /// </summary>
    public void EnterFastPlayStandings(SitAndGoPlayerModel player)
    {
        if (!FastPlayReady)
            return;

        _currentStandings = player;
        // player.SitAndGoTier must be non-null; _currentFastPlay becomes null when that tier id is
        // not loaded.
        _currentFastPlay = GetModelForTierId(player.SitAndGoTier.TierId);

        RootViewStack rootView = CommonServiceFactory.GetService<RootViewStack>();

        CommonServiceFactory.GetService<SceneLoader>().LoadSceneForViewModel(delegate(FastPlayStandingsViewModel standingsView)
        {
            // Removing before pushing leaves the standings view on the stack once, on top, even if
            // it was already open.
            rootView.Remove(standingsView, false);
            rootView.Push(standingsView, false, true);
        });
    }

    public void SwapToFastPlayStandings(SitAndGoPlayerModel player)
    {
        if (!FastPlayReady)
            return;

        _currentStandings = player;
        _currentFastPlay = GetModelForTierId(player.SitAndGoTier.TierId);

        RootViewStack rootView = CommonServiceFactory.GetService<RootViewStack>();

        CommonServiceFactory.GetService<SceneLoader>().LoadSceneForViewModel(delegate(FastPlayStandingsViewModel standingsView)
        {
            // Landscape pushes the standings view over the current one; portrait swaps it in place
            // of the top view.
            if (CommonServiceFactory.GetService<ScreenManager>().IsLandscape)
            {
                rootView.Remove(standingsView, false);
                rootView.Push(standingsView, false, true);
            }
            else
            {
                rootView.Remove(standingsView, false);
                rootView.Swap(standingsView, false, true);
            }
        });
    }

    //    open leaderboards
    public void EnterLeaderboards(SitAndGoTierModel tournament)
    {
        // Sets the current tier the leaderboard view reads, and only once tiers are ready.
        if (! FastPlayReady )
            return;

        _currentFastPlay = tournament;
        CommonServiceFactory.GetService<RootViewStack>().Push(CommonServiceFactory.GetService<Views>().FastPlayLeaderboardView, false, true);
    }
}
