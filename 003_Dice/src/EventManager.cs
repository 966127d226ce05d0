/*
 * Keeps the client's unclaimed rewards, events and marquees in memory, raising property-change
 * notifications when they update. Start waits for services and login, restores the saved versions
 * and the last-seen reward count from PlayerPrefs, then loads each cached file; each load then
 * triggers a server refresh. A server response whose version differs from the cached one replaces
 * the dictionaries and is written back to disk. End-game rewards are kept apart, keyed by game id,
 * so ClaimRewardsForGameId can find them. The Lucky Dice marquee is shown or hidden from the
 * status of the current Lucky Dice challenge.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dice.Client;
using Dice.Client.Analytics;
using Dice.Client.Modules.Networking;
using Facebook;
using LeanplumSDK;
using RentaFen;
using Newtonsoft.Json;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;
using Dice.Client.Modules.Game;



[RegisteredSingleton]
public class EventManager : PropertyNotifyingMonoBehaviour {
    /// <summary>
    /// PlayerPrefs key under which the events version from the last applied response is saved.
    /// </summary>
    const string _cachedEventsVersionPrefsKey = "Events.Version";
    const string _cachedRewardsVersionPrefsKey = "Rewards.Version";
    const string _lastSeenUnclaimedRewardsCountPrefsKey = "LastSeenUnclaimedRewardsCountPrefsKey";

    /// <summary>
    /// Set asynchronously once the service becomes available; until then it is null, and the Lucky
    /// Dice code does nothing.
    /// </summary>
    LuckyDiceChallengeManager _luckyDiceManager;
    string _cachedEventsVersion;
    string _cachedRewardsVersion;
    int _lastSeenUnclaimedRewardsCount;
    /// <summary>
    /// Set only after a successful server refresh; loading the cache alone never sets it.
    /// </summary>
    bool _rewardsReady;
	bool _eventsReady;
    /// <summary>
    /// Set during a claim once any granted commodity is vanity dice, and reset right after
    /// RewardClaimed is raised.
    /// </summary>
    bool _shouldCallGiftingGame;

    RootViewStack _rootView;
    Views _views;

    /// <summary>
    /// Keyed by RewardId; end-game rewards are never stored here.
    /// </summary>
    Dictionary<string, RewardInboxEntryModel> _unclaimedRewards = new Dictionary<string, RewardInboxEntryModel>();
    Dictionary<int, EventModel> _events = new Dictionary<int, EventModel>();
    Dictionary<int, MarqueeModel> _marquees = new Dictionary<int, MarqueeModel>();
    /// <summary>
    /// Subset of _marquees meant to be displayed. HasMarquees reads this, while Marquees enumerates
    /// every marquee.
    /// </summary>
    Dictionary<int, MarqueeModel> _marqueesToShow = new Dictionary<int, MarqueeModel>();
    /// <summary>
    /// Filled only from EndGameReward items whose metadata JSON has a "gameId" entry.
    /// </summary>
    Dictionary<string, string> _unclaimedGameRewards = new Dictionary<string, string>(); //Mapping Game ID to RewardId

    public EventModel CurrentEvent { get; set; }

    string CachedRewardsFilename
    {
        get { return System.IO.Path.Combine(IOUtility.PersistentDataPath, "UnclaimedRewards-v3.dat"); }
    }

    string CachedEventsFilename
    {
        get { return System.IO.Path.Combine(IOUtility.PersistentDataPath, "Events-v3.dat"); }
    }

    IEnumerator Start()
    {
        CommonServiceFactory.Register(this);
        _rootView = CommonServiceFactory.GetService<RootViewStack>();
        _views = CommonServiceFactory.GetService<Views>();

        var authManager = CommonServiceFactory.GetService<AuthenticationManager>();
        // Polls every frame until services are initialized and authentication reports ready to
        // play.
        yield return new WaitWhile(() => !AppConfig.IsTorneVikServicesInitialized || !authManager.IsReadyToPlay);
        // The callback ignores its argument and fetches the manager from the factory instead.
        ServiceUtility.WaitForService<LuckyDiceChallengeManager>((mgr) => {
            _luckyDiceManager = CommonServiceFactory.GetService<LuckyDiceChallengeManager>();
        });
        

        // When no version has been saved this is null, and that value is what the first requests
        // send.
        _cachedRewardsVersion = PlayerPrefs.GetString(_cachedRewardsVersionPrefsKey, null);
        _cachedEventsVersion = PlayerPrefs.GetString(_cachedEventsVersionPrefsKey, null);
        _lastSeenUnclaimedRewardsCount = PlayerPrefs.GetInt(_lastSeenUnclaimedRewardsCountPrefsKey, 0);

        // Both loads are asynchronous, and each chains into its own network refresh.
        LoadCachedRewards();
        LoadCachedEvents();

        // The Lucky Dice marquee is re-checked only when the received entity equals, by ==, the
        // manager's current challenge.
        DomainEvents.RegisterDomainEventHandler<DomainEntityReceivedEvent<BossChallengeDto>>((evt) => {
            if (_luckyDiceManager == null) return;
            if (evt.Entity == _luckyDiceManager.LuckyDiceChallengeDto) {                    
                HandleLuckyDiceMarquee();
                RaisePropertyChanged("Marquees");
            }
        });
    }


    #region Rewards


	public IEnumerable<RewardInboxEntryModel> UnclaimedRewards {
		get { return _unclaimedRewards.Values; }
	}

    void LoadCachedRewards()
    {
        // Runs whether or not a cached file was found: a null result skips parsing but still
        // triggers the server fetch.
        LocalStorage.GetObjectAsync<UnclaimedRewardsResponse>(CachedRewardsFilename, cachedRewards =>
        {
            if (cachedRewards != null)
            {
                HandleGetRewardsResponse(cachedRewards);
            }
            UpdateRewards();
        });
    }

    void HandleGetRewardsResponse(UnclaimedRewardsResponse data)
    {
        // The version is saved before parsing so the next request sends it.
        _cachedRewardsVersion = data.Version;
        PlayerPrefs.SetString(_cachedRewardsVersionPrefsKey, _cachedRewardsVersion);

        // Each response fully replaces both collections; nothing is merged.
        _unclaimedRewards.Clear();
        _unclaimedGameRewards.Clear();

        if (data.UnclaimedRewards != null) {
            foreach (var item in data.UnclaimedRewards)
            {
                if (item.ItemType == RewardInboxItemType.EndGameReward)
                {
					// An end-game reward is dropped from both dictionaries if its metadata is
					// empty, is invalid JSON, or lacks gameId. For example, metadata
					// {"gameId":"g42"} maps g42 to the item's RewardId.
					if(!string.IsNullOrEmpty(item.Metadata)){
						try
						{
							Dictionary<string, string> metadata = JsonConvert.DeserializeObject<Dictionary<string, string>>(item.Metadata);
							string gameId = null;
							if (metadata.TryGetValue("gameId", out gameId))
							{
								// If two rewards name the same game, the later one wins.
								_unclaimedGameRewards[gameId] = item.RewardId;
							}
						} catch(System.Exception e){
							Debug.LogWarning("Failed to deserialize metadata for EndGameReward: " + e.Message);
						}
					}
                }
                else
                {
                    _unclaimedRewards[item.RewardId] = item;
                }
            }
        }
        RaisePropertyChanged("Rewards");
    }


    public bool IsUnclaimedGame(string gameId)
    {
        return _unclaimedGameRewards.ContainsKey(gameId);
    }

    public void UpdateRewards(Action onComplete = null)
    {
        // Sends the cached version; the response is handled in the callback below.
        var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetUnclaimedRewards(_cachedRewardsVersion, response =>
        {
            if (response.Error != null)
            {
                Debug.LogError("Failed to get rewards for user: " + response.Error);
            }
            else
            {
                // A matching version means nothing changed, so the dictionaries and the file stay
                // as they are. Readiness and notifications still follow.
                if (response.Data.Version != _cachedRewardsVersion)
                {
                    HandleGetRewardsResponse(response.Data);
                    LocalStorage.SaveObjectAsync(CachedRewardsFilename, response.Data);
                }

                _rewardsReady = true;
                RaisePropertyChanged("UnclaimedTournamentLobbyRewardCount");
                RaisePropertyChanged("HasUnclaimedRewards");
                RaisePropertyChanged("Rewards");
            }

            // onComplete runs after errors as well as after success.
            if (onComplete != null)
            {
                onComplete();
            }
        });

        NetworkService.QueueNetworkRequest(request);
    }

    public bool RewardsReady { get { return _rewardsReady; } }

    public bool HasUnclaimedRewards { get { return _unclaimedRewards != null && _unclaimedRewards.Count > 0; } }

    int LastSeenUnclaimedRewardsCount {
        get { return _lastSeenUnclaimedRewardsCount; }
        set { 
            _lastSeenUnclaimedRewardsCount = value;
            PlayerPrefs.SetInt(_lastSeenUnclaimedRewardsCountPrefsKey, _lastSeenUnclaimedRewardsCount);
        }
    }

    public bool ShouldShowUnclaimedRewardsBadge
    {
        // Count-based check: if the last seen count was 2, then 3 rewards show the badge and 2
        // hide it, even if the rewards themselves differ.
        get { return _unclaimedRewards.Count > 0 && LastSeenUnclaimedRewardsCount != _unclaimedRewards.Count; }
    }

    public void UpdateLastSeenUnclaimedRewards()
    {
        // The count is persisted and the notification raised only when the count actually changed.
        if (_lastSeenUnclaimedRewardsCount != _unclaimedRewards.Count)
        {
            LastSeenUnclaimedRewardsCount = _unclaimedRewards.Count;
            RaisePropertyChanged("SeenUnclaimedRewards");
        }
    }

    public void ClaimReward(string rewardId, Action onComplete = null)
    {
        // Claim chain: the claim response raises one AwardClaimedEvent per granted reward, then
        // queues an inventory refresh. That refresh updates scratchers, awards and vanity items,
        // then rewards, and finally calls onComplete.
        var claimAction = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().ClaimReward(rewardId, response =>
        {
            if (response.Error != null)
            {
                Debug.LogError("Error claiming reward: " + response.Error);
            }
           // Processed whenever Data is present, even if an error was also reported.
           if (response.Data != null)
           {
               foreach (GrantedRewardDto reward in response.Data.RewardsReceived.NullSafeEnumerable())
               {
                   DomainEvents.Raise(new AwardClaimedEvent {Type = reward.CommodityKey});
                   if (!_shouldCallGiftingGame && CommodityStringHelper.IsCommodityCategoryVanityDice(reward.CommodityKey))
                   {
                       _shouldCallGiftingGame = true;
                   }
               }
           }
			// Queued whether or not the claim reported an error.
			NetworkService.QueueNetworkRequest(CommonServiceFactory.GetService<InventoryService>().UpdateInventory(error =>
            {
                if (error != null)
                {
                    Debug.LogError("Error updating inventory after claim: " + error);
                }
                CommonServiceFactory.GetService<ScratchersManager>().UpdateScratchers();
                CommonServiceFactory.GetService<AwardsManager>().UpdateAwards(force: true);
                CommonServiceFactory.GetService<VanityItemManager>().UpdateVanityItems();
                
                UpdateRewards(onComplete);
            }));
           // Checked right after the inventory request is queued; RewardClaimed goes out through
           // the instance registered in the service factory.
           if (_shouldCallGiftingGame)
           {
               CommonServiceFactory.GetService<EventManager>().RaiseRewardClaimed();
               _shouldCallGiftingGame = false;
           }
        });
        NetworkService.QueueNetworkRequest(claimAction);
    }

    public void RaiseRewardClaimed()
    {
       RaisePropertyChanged("RewardClaimed");
    }
    #endregion

    #region events

    public int UnclaimedTournamentLobbyRewardCount
    {
        // Counts only rewards held in _unclaimedRewards, so end-game rewards are excluded.
        get { return _unclaimedRewards.Count; }
    }

    public IEnumerable<EventModel> Events
    {
        get
        {
            // Lazy enumeration over the live dictionary; a response applied during enumeration
            // would invalidate the iterator.
            foreach (var obj in _events.Values)
            {
                yield return obj;
            }
        }
    }

    public bool HasEvents
    {
        get { return _events != null && _events.Count > 0; }   
    }


    /// <summary>
    /// Refreshes rewards first so the game-to-reward mapping is current. If the game has no entry,
    /// nothing else happens. Otherwise the mapping is removed and the game is marked viewed
    /// straight away, without waiting for the claim to finish.
    /// </summary>
    public void ClaimRewardsForGameId(string gameId)
    {
        UpdateRewards(() =>
        {
            string rewardId = null;
            if (_unclaimedGameRewards.TryGetValue(gameId, out rewardId))
            {
                ClaimReward(rewardId, () =>
                {
                    CommonServiceFactory.GetService<GamesManager>().UpdateGameSummaries();
                });
                _unclaimedGameRewards.Remove(gameId);
                CommonServiceFactory.GetService<GamesManager>().ViewedGameEnd(gameId);
            }
        });
    }

    #endregion

    #region marquees

    public IEnumerable<MarqueeModel> Marquees
    {
        get
        {
            foreach (var obj in _marquees.Values)
            {
                yield return obj;
            }
        }
    }

    public IEnumerable<MarqueeModel> MarqueesOfCategory(EventCategory eventCategory) {
        // Filters all marquees, not only those in _marqueesToShow.
        return Marquees.Where(o => o.Category == eventCategory);
    }

    public bool HasMarquees
    {
        get { return _marqueesToShow != null && _marqueesToShow.Count > 0; }   
    }

    #endregion

    #region network

    void LoadCachedEvents()
    {
        // Same cache-then-network pattern as the rewards load.
        LocalStorage.GetObjectAsync<EventsResponse>(CachedEventsFilename, cachedEvents =>
        {
            if (cachedEvents != null)
            {
                HandleGetEventsResponse(cachedEvents);
            }
            UpdateEvents();
        });
    }

    void HandleGetEventsResponse(EventsResponse data)
    {
        _cachedEventsVersion = data.Version;
        PlayerPrefs.SetString(_cachedEventsVersionPrefsKey, _cachedEventsVersion);

        _events.Clear();
        _marquees.Clear();
        _marqueesToShow.Clear();

        // Events are keyed by Id; for duplicate ids the last one wins.
        foreach (var e in data.Events.NullSafeEnumerable())
        {
            _events[e.Id] = e;
        }

        foreach (var marquee in data.Marquees.NullSafeEnumerable()) {
            _marquees[marquee.Id] = marquee;
            // Every marquee starts out visible; the Lucky Dice pass below may hide one.
            _marqueesToShow[marquee.Id] = marquee;
        }

        //This handles a Lucky Dice challenge that has not yet been pushed or started
        //Normally we remove it from _marqueesToShow once it comes in the DomainEntityReceivedEvent<BossChallengeDto>.
        HandleLuckyDiceMarquee();

        RaisePropertyChanged("Events");
        RaisePropertyChanged("Marquees");
    }

    //So, we have no mechanism (currently) to know if THE Lucky Dice challenge has started before connecting to the backend and not being pushed the update.
    //If the Marquee from the backend does exist, then keep it around until we know it has started.
    void HandleLuckyDiceMarquee() {
        // Does nothing until both the manager and its challenge exist.
        if (_luckyDiceManager != null && _luckyDiceManager.LuckyDiceChallengeDto != null) {
            BossChallengeDto lDiceDto = _luckyDiceManager.LuckyDiceChallengeDto;
            MarqueeModel marqueeDto = null;
            foreach (MarqueeModel marquee in Marquees.NullSafeEnumerable()) {
                // The first marquee whose deep link contains "luckydice" is taken; marquees with a
                // null link are logged and skipped.
                if (marquee.DeepLinkUrl == null) {
                    Debug.LogWarning("Marquee deeplinks should not be null. Ask LiveOps if this is intentional. Marquee title: " + (marquee.Title != null ? marquee.Title : string.Empty));
                } else if (marquee.DeepLinkUrl.Contains("luckydice")) {
                    marqueeDto = marquee;
                    break;
                }
            }

            if (marqueeDto != null) {
                // Any known status hides the marquee. Unknown puts it back if an earlier pass
                // removed it.
                if (lDiceDto.Status != PvEGameStatus.Unknown) {
                    _marqueesToShow.Remove(marqueeDto.Id);
                    RaisePropertyChanged("Marquees");
                } else if (!_marqueesToShow.ContainsKey(marqueeDto.Id)){
                    _marqueesToShow[marqueeDto.Id] = marqueeDto;
                    RaisePropertyChanged("Marquees");
                }
            }
        }
    }

    public void UpdateEvents()
    {
        var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetEvents(_cachedEventsVersion, response =>
        {
            // On failure _eventsReady keeps its old value.
            if (response == null || response.Error != null)
            {
                Debug.LogWarning("Failed to get events for user: " + (response == null ? "response was null" : response.Error.ToString()));
            }
            else
            {
                if (response.Data.Version != _cachedEventsVersion)
                {
                    HandleGetEventsResponse(response.Data);
                    LocalStorage.SaveObjectAsync(CachedEventsFilename, response.Data);
                }

                _eventsReady = true;
                RaisePropertyChanged("Events");
                RaisePropertyChanged("Marquees");
            }
        });

        NetworkService.QueueNetworkRequest(request);
    }

    public bool EventsReady { get { return _eventsReady; } }

    public void OpenEventDetails(EventModel diceEvent)
    {
        // Ignored until the first successful events refresh.
        if (!EventsReady) return;

        // Set before the view is pushed.
        CurrentEvent = diceEvent;
        _rootView.Push(_views.EventDetailsView);
    }
	
    #endregion
}
