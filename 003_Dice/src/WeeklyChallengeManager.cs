/*
 * Tracks the player's current recurring challenge by loading a cached copy from local storage and
 * then downloading the latest from the server. It keeps a locally accumulated score, countdown
 * text and prize-box data, which views read through properties. Awake sets defaults, registers the
 * instance, hooks domain event handlers and starts Initialize, which waits for services and
 * authentication before loading the cache, prize boxes and prize box types. Handling a challenges
 * response sets the current challenge, starts the countdown, requests buddies and builds reward
 * tiers. The timer in Update, reward claims and game-over events all go through
 * RefreshCurrentChallenge, which re-requests the challenge and prize data and restarts the
 * ten-minute timer.
 */
using Dice.Client;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.Networking;
using RentaFen;
using Opencoding.CommandHandlerSystem;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Common.PrizeBoxes;
using TorneVik.Common.RecurringChallenges;

[RegisteredSingleton]
public class WeeklyChallengeManager : PropertyNotifyingMonoBehaviour
{
    #region Member Variables

    /// <summary>
    /// The currently active <see cref="RecurringChallengeDto"/>.
    /// Only valid if <see cref="IsReady"/> is true.
    /// </summary>
    private RecurringChallengeDto _currentChallenge;
    /// <summary>
    /// Set to true only when the buddies request succeeds; after Awake nothing in this class sets
    /// it back to false.
    /// </summary>
    private bool _isWeeklyChallengeLobbyReady;
    /// <summary>
    /// Countdown text that UpdateChallengeRemainingTime rewrites each second; it is empty until the
    /// first challenge response.
    /// </summary>
    private string _currentChallengeTimeLeft;
    private string _currentChallengeFormattedProgress;
    /// <summary>
    /// Null until a buddies request succeeds.
    /// </summary>
    private List<RecurringChallengeBuddyDto> _buddies;
    /// <summary>
    /// Prize boxes keyed by id; each successful prize box response replaces the whole map.
    /// </summary>
    private Dictionary<string, PrizeBoxDto> _prizeBoxReceived;
    /// <summary>
    /// Content lists keyed by prize box id; entries are overwritten but never removed, so ids from
    /// earlier responses stay here.
    /// </summary>
    private Dictionary<string, List<PrizeBoxContentDto>> _prizeBoxContent;
    //Set the tiers for the reward/personal best as part of bugfix for FAC-2208.
    private List<int> _rewardTiers;
    /// <summary>
    /// Seeded from the server's CurrentScore in HandleChallengesResponse and raised locally by each
    /// qualifying turn, so it can run ahead of the server value; UpdateCurrentChallenge does not
    /// reseed it.
    /// </summary>
    private int _realTimeScore;
    /// <summary>
    /// Prize box type id mapped to a map from commodity key to that type's loot entry.
    /// </summary>
    private Dictionary<string, Dictionary<string, PrizeBoxLootDto>> _prizeBoxTypes;
    /// <summary>
    /// Commodity key of the featured item, recorded when a goal reward is claimed; null until then.
    /// </summary>
    private string _goalRewardKey;

    /// <summary>
    /// Seconds between automatic refreshes.
    /// </summary>
    private float _refreshChallengeInterval;
    /// <summary>
    /// Seconds elapsed since the last refresh; RefreshCurrentChallenge resets it to 0, so any
    /// event-driven refresh also restarts the interval.
    /// </summary>
    private float _refreshChallengeTime;

    #endregion

    #region Public Methods

    void Awake()
    {
        _isWeeklyChallengeLobbyReady = false;
        _currentChallengeTimeLeft = string.Empty;
        // Both content dictionaries exist from the start, so lookups made before any response find
        // nothing instead of a null map.
        _prizeBoxReceived = new Dictionary<string, PrizeBoxDto>();
        _prizeBoxContent = new Dictionary<string, List<PrizeBoxContentDto>>();
        _goalRewardKey = null;
        _refreshChallengeTime = 0;
        _refreshChallengeInterval = 600.0f; //Every 10 minutes

        // Register singletons.
        CommonServiceFactory.Register<WeeklyChallengeManager>(this);

        // Register domain event handlers.
        RegisterDomainEventHandlers();

        // Kick off the initialization process.
        StartCoroutine(Initialize());
    }

    /// <summary>
    /// Refreshes the current weekly challenge once the refresh interval has passed.
    /// </summary>
    void Update()
    {
        // Accumulates frame time, so a refresh fires on the first frame at or past 600 seconds
        // rather than exactly at 600.
        _refreshChallengeTime += Time.deltaTime;

        if (_refreshChallengeTime >= _refreshChallengeInterval)
        {
            RefreshCurrentChallenge();
        }
    }

    /// <summary>
    /// Waits until the services are initialized and the player is ready to play before loading
    /// existing challenges from a file and querying the server for challenge information.
    /// </summary>
    private IEnumerator Initialize()
    {
        // The other singletons register themselves in their own Awake, which may come after this
        // one's, so the lookup waits a frame.
        yield return null;
        // Fetched only after the one-frame yield above, so the other singleton has had its Awake.
        var authManager = CommonServiceFactory.GetService<AuthenticationManager>();
        // WaitWhile re-checks the condition every frame and continues once services are
        // initialized and the player is ready.
        yield return new WaitWhile(() => !AppConfig.IsTorneVikServicesInitialized || !authManager.IsReadyToPlay);

        // These calls only queue asynchronous work: the cache load leads into the download, while
        // the prize box and type requests run independently, so their responses can arrive in any
        // order.
        LoadCachedChallenges();
        SetPrizeBoxReceived();
        SetPrizeBoxCategory();
    }

    /// <summary>
    /// Load any pre-cached challenges first before hitting the server, to ensure
    /// the app presents something if the user loses network connection after launch.
    /// </summary>
    private void LoadCachedChallenges()
    {
        // The download runs whether or not anything was cached, so a cached challenge is shown
        // first and then replaced by the server's copy.
        LocalStorage.GetObjectAsync(CachedChallengesFilename, (RecurringChallengesResponse cachedChallengesResponse) =>
        {
            if (cachedChallengesResponse != null)
            {
                HandleChallengesResponse(cachedChallengesResponse);
            }

            DownloadCurrentChallenge();
        });
    }

    private void HandleChallengesResponse(RecurringChallengesResponse response)
    {
        // Only the first challenge in the response is used.
        if (response.Challenges.NullSafeCount() > 0)
        {
            _currentChallenge = response.Challenges[0];
            // Raised before buddies and tiers are set, so listeners reading those at this point
            // see earlier values.
            RaisePropertyChanged("WeeklyChallengeReady");

            // check weekly time limit and update time if required
            StartCoroutine(UpdateChallengeRemainingTime());

            // check for buddies
            SetCurrentChallengeBuddies();

            // check reward tiers
            SetRewardTiers();

            // Restarts the local score from the server or cached value, discarding any turn points
            // added since the last response.
            _realTimeScore = _currentChallenge.CurrentScore;

            // reset player index for celebratory chest reward
            if (_currentChallenge.CurrentScore == 0)
            {
                // A zero score means no points this period, so the stored index goes back to -1.
                PlayerPrefs.SetInt("_previousWcPlayerIndex", -1);
            }
        }
        else
        {
            RaisePropertyChanged("WeeklyChallengeNoChallengeAvailable");
        }
    }

    private string CachedChallengesFilename
    {
        get
        {
            // The same path is used for every read and write of the cache.
            return Path.Combine(IOUtility.PersistentDataPath, "WeeklyChallenges.dat");
        }
    }

    private void DownloadCurrentChallenge()
    {
        var networkRequest = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetWeeklyChallenges( response =>
        {
            // On success the raw response is saved to the cache first, so the next launch starts
            // from it; on failure any cached challenge already handled stays current.
            if (response.Error == null && response.Data != null)
            {
                LocalStorage.SaveObjectAsync(CachedChallengesFilename, response.Data);
                HandleChallengesResponse(response.Data);
            }
            else
            {
                RaisePropertyChanged("WeeklyChallengeNoChallengeAvailable");
            }
        });

        NetworkService.QueueNetworkRequest(networkRequest);
    }

    private void SetCurrentChallengeBuddies()
    {
        // Uses the challenge id as it stands when the request is built.
        var networkRequest = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetWeeklyChallengeBuddies(CurrentChallenge.Id, response =>
        {
            if (response.Error == null && response.Data != null)
            {
                _buddies = response.Data.Buddies;
                _isWeeklyChallengeLobbyReady = true;
            }
            else
            {
                // On failure the lobby-ready flag keeps its previous value.
                Debug.LogError("Get weekly challenge buddies request error: " + response.Error);
            }

        });

        NetworkService.QueueNetworkRequest(networkRequest);
    }

    private void SetPrizeBoxReceived()
    {
        var networkRequest = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetPrizeBoxes(response =>
        {
            // Without data and a PrizeBoxes list, the previous map and contents are left as they
            // were.
            if (response.Data != null && response.Data.PrizeBoxes != null)
            {
                // A fresh map drops boxes missing from the latest response.
                _prizeBoxReceived = new Dictionary<string, PrizeBoxDto>();

                foreach (var prizeBox in response.Data.PrizeBoxes)
                {
                    _prizeBoxReceived[prizeBox.Id] = prizeBox;
                }

                // Contents are rebuilt only after the map above is complete.
                SetPrizeBoxContent();
            }
        });
        NetworkService.QueueNetworkRequest(networkRequest);
    }

    private void SetPrizeBoxCategory()
    {
        // The map is replaced before the request is sent, so until the response arrives type
        // lookups find nothing.
        _prizeBoxTypes = new Dictionary<string, Dictionary<string, PrizeBoxLootDto>>();
        var networkRequest = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetPrizeBoxType(response => {
            if (response.Error == null && response.Data != null)
            {
                foreach (var prizeBoxType in response.Data.PrizeBoxTypes)
                {
                    var prizeBoxTypeContent = new Dictionary<string, PrizeBoxLootDto>();
                    foreach (var lootItem in prizeBoxType.Loot)
                    {
                        // A later loot entry with the same commodity key overwrites an earlier
                        // one.
                        prizeBoxTypeContent[lootItem.CommodityKey] = lootItem;
                    }
                    _prizeBoxTypes[prizeBoxType.Id] = prizeBoxTypeContent;
                }
            }
        });
        NetworkService.QueueNetworkRequest(networkRequest);
    }

    private bool IsMilestonePrizeBox(PrizeBoxDto prizeBox)
    {
        // Exact, case-sensitive match against two type ids.
        return prizeBox.PrizeBoxTypeId == "Milestone" || prizeBox.PrizeBoxTypeId == "Mega";
    }

    private string GetPrizeBoxTier(int score)
    {
        // With tiers [100, 250, 500], a score of 250 gives index 1 and "tier2"; a score not in the
        // list gives IndexOf -1 and "tier0".
        return "tier" + (_rewardTiers.IndexOf(score) + 1);
    }

    private void SetPrizeBoxContent()
    {
        foreach (var contents in _prizeBoxReceived)
        {
            List<PrizeBoxContentDto> content = new List<PrizeBoxContentDto>();
            // Copies into a new list, so the stored list is separate from the DTO's own list.
            foreach (var item in contents.Value.Contents)
            {
                content.Add(item);
            }
            _prizeBoxContent[contents.Key] = content;
        }
    }
    #endregion

    public void OpenWeeklyChallenge()
    {
        var weeklyChallengePrefab = CommonServiceFactory.GetService<Views>().WeeklyChallengeLobbyView;

        // Does nothing when the view is not available.
        if (weeklyChallengePrefab != null)
        {
            // The coroutine runs on the application's runner rather than on this component.
            MojoApplication.StartApplicationCoroutine(weeklyChallengePrefab.Show());
        }
    }

    private void RegisterDomainEventHandlers()
    {
        DomainEvents.RegisterDomainEventHandler<DeepLinkRequestedEvent>(evt =>
        {
            // The host must be exactly "game", while the path ignores case, so "/WeeklyChallenge"
            // also matches.
            if (evt.Uri.Host == "game" && evt.Uri.AbsolutePath.Equals("/weeklychallenge", StringComparison.OrdinalIgnoreCase))
            {
                OpenWeeklyChallenge();
            }
        });

        DomainEvents.RegisterDomainEventHandler<PlayedTurnEvent>(evt =>
        {
            // Turns are ignored until a challenge is loaded, and for local and tutorial games.
            if (_currentChallenge != null && !evt.IsLocalGame && !evt.IsTutorial)
            {
                ScoreService scoreService = CommonServiceFactory.GetService<ScoreService>();

                int scoreForTurn = 0;
                // A zero-score turn without the bonus adds nothing but still raises the score
                // update. For example, 25 points with the bonus adds 25 plus the score service's
                // bonus value.
                if (evt.DevicePlayerScore > 0 || evt.HasYahtzeeBonus)
                {
                    scoreForTurn += evt.DevicePlayerScore;

                    if (evt.HasYahtzeeBonus)
                    {
                        scoreForTurn += scoreService.YahtzeeBonus;
                    }

                    _realTimeScore += scoreForTurn;

                    //Check for Upper Cell Bonus, update realtime score as soon as it's achieved
                    if (!PlayerPrefs.HasKey(evt.GameId) && evt.IsUpperCell &&
                        evt.PlayerDto.State.GetUpperScoreForBonus() > scoreService.UpperCellBonusThreshold)
                    {
                        _realTimeScore += scoreService.UpperCellBonus;

                        PlayerPrefs.SetString(evt.GameId, string.Empty);
                    }
                }

                RaisePropertyChanged("WeeklyChallengeScoreUpdate");
            }
        });

        DomainEvents.RegisterDomainEventHandler<RecurringChallengeRewardClaimed>(data =>
        {
            // A prize box means a milestone was claimed; no prize box means the goal itself was
            // claimed.
            if (data.PrizeBox != null)
            {
                DomainEvents.Raise(new WeeklyChallengeRewardReceivedEvent()
                {
                    PrizeBox = data.PrizeBox,
                    RewardTier = GetPrizeBoxTier(data.MilestoneScore),
                    IsMegaBox = data.MilestoneScore > _currentChallenge.Goal,
                    MilestoneScore = data.MilestoneScore
                });
            }
            else
            {
                DomainEvents.Raise(new WeeklyChallengeGoalEarnedEvent()
                {
                    RewardTier = GetPrizeBoxTier(_currentChallenge.Goal),
                    FeaturedItemCommodityKey = _currentChallenge.FeaturedItem.CommodityKey
                });

                // Set after the goal event is raised.
                _goalRewardKey = _currentChallenge.FeaturedItem.CommodityKey;
            }

            RefreshCurrentChallenge();
        });

        DomainEvents.RegisterDomainEventHandler<GameOverEvent>(evt =>
        {
            // Clears the per-game upper bonus marker so the key does not linger after the game.
            if (PlayerPrefs.HasKey(evt.Game.GameId))
            {
                PlayerPrefs.DeleteKey(evt.Game.GameId);
            }

            RefreshCurrentChallenge();
        });

        DomainEvents.RegisterDomainEventHandler<FtueLessonPresentedEvent>(evt =>
        {
            // Opens the lobby when the weekly challenge lesson reaches the step equal to its slide
            // count.
            if (evt.Lesson.ScreenTrigger == ScreenTrigger.WeeklyChallenge && evt.CurrentStep == evt.Lesson.Slides.Count)
            {
                var viewModel = CommonServiceFactory.GetService<Views>().WeeklyChallengeLobbyView;
                StartCoroutine(viewModel.Show());
            }
        });
    }

    private void RefreshPrizeInfo() {
        SetPrizeBoxReceived();
        SetPrizeBoxCategory();
    }

    private void RefreshCurrentChallenge()
    {
        // Without a challenge there is no id to update by, so the full list is downloaded again.
        if (CurrentChallenge != null)
        {
            UpdateCurrentChallenge();
        }
        else
        {
            // attempt to download it again
            DownloadCurrentChallenge();
        }

        // Prize data is refreshed and the timer reset whether or not the requests later succeed.
        RefreshPrizeInfo();
        _refreshChallengeTime = 0;
    }

    private IEnumerator UpdateChallengeRemainingTime()
    {
        if (_currentChallenge != null)
        {
            // Positive while the period is still open.
            var remainingTime = _currentChallenge.PeriodEndDate - NetworkService.ApproximateServerTime;

            if (remainingTime.TotalMinutes <= 0)
            {
                _currentChallengeTimeLeft = string.Format(LocalizationManager.GetString("WeeklyChallengeTimeLeft"), 0, 0, 0, 0);
                RaisePropertyChanged("WeeklyChallengeTimeLeftUpdate");
            }

            // Loops once per second and stops only if _currentChallenge becomes null.
            while (_currentChallenge != null)
            {
                remainingTime = _currentChallenge.PeriodEndDate - NetworkService.ApproximateServerTime;

                // For example, 1 day 2:03:04 left uses the four-value format (1, 2, 3, 4), while
                // 30 seconds left has TotalMinutes 0.5 and uses the no-days format (0, 0, 30).
                if (remainingTime.Days > 0)
                {
                    _currentChallengeTimeLeft = string.Format(LocalizationManager.GetString("WeeklyChallengeTimeLeft"), remainingTime.Days, remainingTime.Hours, remainingTime.Minutes, remainingTime.Seconds);
                }
                else if (remainingTime.TotalMinutes > 0)
                {
                    _currentChallengeTimeLeft = string.Format(LocalizationManager.GetString("WeeklyChallengeTimeLeftNoDays"), remainingTime.Hours, remainingTime.Minutes, remainingTime.Seconds);
                }
                else
                {
                    _currentChallengeTimeLeft = string.Format(LocalizationManager.GetString("WeeklyChallengeTimeLeft"), 0, 0, 0, 0);
                }

                RaisePropertyChanged("WeeklyChallengeTimeLeftUpdate");

                // WaitForSeconds uses scaled game time.
                yield return new WaitForSeconds(1.0f);
            }
        }
    }

    private void SetRewardTiers()
    {
        // Rebuilt on every challenges response.
        _rewardTiers = new List<int>();

        foreach (var milestone in _currentChallenge.Milestones)
        {
            _rewardTiers.Add(milestone.Score);
        }

        // manually enter the final reward (goal)
        _rewardTiers.Add(_currentChallenge.Goal);

        // Sort the tiers
        _rewardTiers.Sort();
    }

    #region Public Methods

    /// <summary>
    /// Updates <see cref="_currentChallenge"/> from the server and raises corresponding events if needed.
    /// </summary>
    public void UpdateCurrentChallenge()
    {
        // Does nothing when no challenge is loaded.
        if (_currentChallenge != null)
        {
            var networkRequest = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetWeeklyChallenge(_currentChallenge.Id, response =>
            {
                if (response.Error == null && response.Data != null)
                {
                    // Replaces the challenge DTO; the local realtime score is left untouched.
                    _currentChallenge = response.Data.Challenge;
                    RaisePropertyChanged("WeeklyChallengeUpdate");

                    // Save new scores
                    LocalStorage.GetObjectAsync(CachedChallengesFilename, (RecurringChallengesResponse cachedChallengesResponse) =>
                    {
                        if (cachedChallengesResponse != null && cachedChallengesResponse.Challenges != null)
                        {
                            for (int i = 0; i < cachedChallengesResponse.Challenges.Count; i++)
                            {
                                if (cachedChallengesResponse.Challenges[i].Id == _currentChallenge.Id)
                                {
                                    cachedChallengesResponse.Challenges[i] = _currentChallenge;

                                    LocalStorage.SaveObjectAsync(CachedChallengesFilename, cachedChallengesResponse);
                                    break;
                                }
                            }
                        }
                    });
                }
            });

            NetworkService.QueueNetworkRequest(networkRequest);
        }
    }

    public RecurringChallengeMilestoneDto GetMilestone(int score)
    {
        // Returns the first milestone whose score matches exactly, or null.
        foreach (var milestone in _currentChallenge.Milestones)
        {
            if (milestone.Score == score)
            {
                return milestone;
            }
        }
        return null;
    }

    public List<WeeklyChallengeMilestonePrizeContentModel> GetMilestonePrizeBoxContent(string prizeBoxId) {
        // An unknown id returns null, while a known box with no contents returns an empty list.
        if (!_prizeBoxContent.ContainsKey(prizeBoxId)) { return null; }

        List<WeeklyChallengeMilestonePrizeContentModel> output = new List<WeeklyChallengeMilestonePrizeContentModel>();
        WeeklyChallengeMilestonePrizeContentModel prizeContent;

        foreach (var content in _prizeBoxContent[prizeBoxId]) {
            prizeContent = new WeeklyChallengeMilestonePrizeContentModel(content.Quantity, content.CommodityKey);
            output.Add(prizeContent);
        }

        return output;
    }

    //Get the prize contents for a prize box given the prize box model
    public List<WeeklyChallengeMilestonePrizeContentModel> GetMilestonePrizeBoxContent(PrizeBoxDto prizeBox)
    {
        List<PrizeBoxContentDto> milestoneContents = new List<PrizeBoxContentDto>();
        foreach (var content in prizeBox.Contents)
        {
            milestoneContents.Add(content);
        }
        // Stores or overwrites this box's contents first, so the id overload below can convert
        // them.
        _prizeBoxContent[prizeBox.Id] = milestoneContents;
        return GetMilestonePrizeBoxContent(prizeBox.Id);
    }

    public RecurringChallengeMilestoneDto GetMilestoneFromPrizeId(string prizeId) {
        foreach (var milestone in _currentChallenge.Milestones)
        {
            if (milestone.PrizeBoxId == prizeId)
            {
                return milestone;
            }
        }
        return null;
    }

    //Get loot models for a prize box given the milestone
    public List<WeeklyChallengeMilestonePrizePlaceholderModel> GetMilestonePrizeBoxPlaceHolderModels(RecurringChallengeMilestoneDto milestone)
    {
        // The type id must already be in _prizeBoxTypes, which fills only after the type response;
        // a missing key makes the indexer throw KeyNotFoundException.
        Dictionary<string, PrizeBoxLootDto> lootDic = _prizeBoxTypes[milestone.PrizeBoxTypeId];
        List<WeeklyChallengeMilestonePrizePlaceholderModel> response = new List<WeeklyChallengeMilestonePrizePlaceholderModel>();

        foreach (var lootItem in lootDic)
        {
            response.Add(new WeeklyChallengeMilestonePrizePlaceholderModel(lootItem.Value));
        }

        return response;
    }

    //Check if the prize box contains any items with no imagery, i.e it contains vanity item(s).
    public bool DoesPrizeBoxContainVanityItem(List<WeeklyChallengeMilestonePrizeContentModel> prizeBox)
    {
        // Stops at the first item without an image.
        foreach (WeeklyChallengeMilestonePrizeContentModel content in prizeBox)
        {
            if (IsPrizeVanityItem(content))
            {
                return true;
            }
        }
        return false;
    }

    public bool IsPrizeVanityItem(WeeklyChallengeMilestonePrizeContentModel content)
    {
        // An item counts as vanity exactly when no sprite is found for its commodity key.
        if (CommonServiceFactory.GetService<StaticImages>().CommodityImageSprite(content.CommodityKey) == null)
        {
            return true;
        }
        return false;
    }
    #endregion

    #region Properties

    public RecurringChallengeDto CurrentChallenge
    {
        get { return _currentChallenge; }
    }

    /// <summary>
    /// Wether the initial challenge request has completed and <see cref="CurrentChallenge"/> will
    /// work as expected. False if no challenges are available, the request is still loading
    /// or the request failed for some reason.
    /// </summary>
    public bool IsReady
    {
        // Also true when the challenge came from the cache rather than the server.
        get { return _currentChallenge != null; }
    }

    public string CurrentChallengeTimeLeft
    {
        get { return _currentChallengeTimeLeft; }
    }

    public float CurrentChallengeProgress
    {
        get
        {
            // Float division, so 250 of 500 gives 0.5; it goes above 1 once the score passes the
            // goal.
            return _currentChallenge != null ? _realTimeScore / (float)_currentChallenge.Goal : 0;
        }
    }

    public string CurrentChallengeFormattedProgress
    {
        get
        {
            return _currentChallenge != null ? string.Format(LocalizationManager.GetString("WeeklyChallengeScoreProgress"), _realTimeScore, _currentChallenge.Goal) : string.Empty;
        }
    }

    public List<RecurringChallengeBuddyDto> CurrentChallengeBuddies
    {
        get { return _buddies; }
    }

    public string GoalProgressPercentage
    {
        // Needs a loaded challenge, unlike the properties above. For example, 2 of 3 gives 66.67,
        // which F0 rounds to "67".
        get { return string.Format("{0:F0}", ((float)_realTimeScore / (float)CurrentChallenge.Goal) * 100f); }
    }

    public int RealTimeScore
    {
        get { return _realTimeScore; }
        // The setter raises no property change; callers raise it themselves.
        set { _realTimeScore = value; }
    }

    public string GoalRewardKey
    {
        get { return _goalRewardKey; }
    }

    public bool IsWeeklyChallengeLobbyReady
    {
        get
        {
            return _isWeeklyChallengeLobbyReady;
        }
    }

    #endregion

    #region TEMP STUFF (For local testing purpose ONLY)

    //Local testing only
    [CommandHandler(Name = "wcGoalEarnedEvent", Description = "Raise the weekly challenge goal earned event")]
    public void RaiseGoalEarnedEvent()
    {
        // Uses a fixed tier and needs a loaded challenge for the featured item.
        DomainEvents.Raise(new WeeklyChallengeGoalEarnedEvent()
        {
            RewardTier = "tier1",
            FeaturedItemCommodityKey = _currentChallenge.FeaturedItem.CommodityKey
        });
    }

    //Local testing only
    [CommandHandler(Name = "wcMilestoneRewardReceivedEvent", Description = "Raise the weekly challenge Reward received event")]
    public void RaiseMilestoneRewardReceivedEvent()
    {
        // Sends a null prize box, so listeners must cope without one.
        DomainEvents.Raise(new WeeklyChallengeRewardReceivedEvent()
        {
            PrizeBox = null,
            RewardTier = "tier1",
            IsMegaBox = false
        });
    }

    //Local testing only
    [CommandHandler(Name = "wcMegaRewardReceivedEvent", Description = "Raise the weekly challenge Reward received event")]
    public void RaiseMegaRewardReceivedEvent()
    {
        DomainEvents.Raise(new WeeklyChallengeRewardReceivedEvent() {
            PrizeBox = null,
            RewardTier = "tier1",
            IsMegaBox = true
        });
    }

    [CommandHandler(Name = "wcSetScore", Description = "Set the WeeklyChallenge realtime and current score")]
    public void SetWeeklyChallengeScore(int score)
    {
        // Zero is accepted; only negative scores are rejected.
        if (score < 0)
        {
            Debug.LogWarning("Score must be a positive number.");
            return;
        }

        // Writes onto the DTO itself, so the next server update overwrites this value.
        CurrentChallenge.CurrentScore = score;
        RealTimeScore = score;
        RaisePropertyChanged("WeeklyChallengeScoreUpdate");
    }

    /// <summary>
    /// Helper function to show Weeklychallenge view with a specific score.
    /// This allows the UI to be tested without having to wait for an actual score.
    /// </summary>
    /// <param name="score">The score that we would like to test with</param>
    [CommandHandler(Name = "wcOpenLobbyAtScore", Description = "Open WeeklyChallenge lobby with a specific score")]
    public void ShowWeeklyChallengeLobbyWithScore(int score)
    {
        // The score is applied before the view is pushed, so the view opens showing it.
        SetWeeklyChallengeScore(score);

        var weeklyChallengePrefab = CommonServiceFactory.GetService<Views>().WeeklyChallengeLobbyView;
        if (weeklyChallengePrefab != null)
        {
            RootViewStack rootViewStack = CommonServiceFactory.GetService<RootViewStack>();
            // Pushes onto the root view stack instead of calling Show as OpenWeeklyChallenge does.
            rootViewStack.Push(weeklyChallengePrefab);
        }
    }

    #endregion
}
