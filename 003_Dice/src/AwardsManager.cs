/*
 * Tracks the player's achievements for the game client. It fetches two things from the server: the
 * user's achievement progress, which it caches, and the full achievement manifest. From the cached
 * progress it derives the level, the XP thresholds, the daily and meta goals, and a sorted list of
 * showable awards. Sorting and grouping run as background jobs, and each job's completion callback
 * updates the shared lists and flags. Completing achievements posts them to the server, credits
 * rewards locally and replaces the cache with the reply. It may then start further completions for
 * vanity or level awards. Listeners hear of changes through property-changed notifications and
 * domain events.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TorneVik.Client.Services;
using TorneVik.Common;
using Newtonsoft.Json;
using Facebook.Unity;
using Dice.Client;
using Dice.Client.Modules.Achievements;

[RegisteredSingleton]
public class AwardsManager : PropertyNotifyingMonoBehaviour
{
    /// <summary>
    /// Last successful progress response. It is null until the first fetch succeeds and is replaced
    /// whole by each fetch or completion reply. Most derived properties filter it afresh on every
    /// read.
    /// </summary>
    private AchievementGetResponse _cache;
    /// <summary>
    /// Approximate server time stamped after the showable list is rebuilt. UpdateAwards refetches
    /// once more than UpdateTimer minutes have passed since this time.
    /// </summary>
    private DateTime _lastUpdate;
    private const long UpdateTimer = 30; // minutes
    /// <summary>
    /// UpdateAwards raises both flags, and each request's callback lowers its own flag.
    /// PopulateInProgress reports true while either is set.
    /// </summary>
    private bool _populateAwardsInProgress;
    private bool _populateAwardManifestInProgress;
    /// <summary>
    /// Cleared when a fetch or completion starts. The progress path and the manifest path each set
    /// it again when they finish, so it can turn true before the other path is done.
    /// </summary>
    private bool _awardsPopulated;
    /// <summary>
    /// Memoized level. It is reset to null whenever _cache is replaced, so that Level recomputes
    /// it.
    /// </summary>
    private int? _level;
    private List<Achievement> _allAwards = new List<Achievement>();
    private List<AchievementWithProgress> _showableAwards = new List<AchievementWithProgress>();
    private bool _hasAwardedDailyGoalsCompleted;
    /// <summary>
    /// Daily completion rewards, appended to from completion replies.
    /// </summary>
    private List<LineItemAdjustmentDto> _dailyGoalCompletedRewards = new List<LineItemAdjustmentDto>();
    /// <summary>
    /// Vanity items unlocked by completed achievements. They are held until
    /// ClearQueuedUnlockedVanityItems empties the list.
    /// </summary>
    private List<VanityItem> _queuedUnlockedVanityItems = new List<VanityItem>();
    /// <summary>
    /// Maximum number of goals that ActiveGoals returns.
    /// </summary>
    private const int ActiveGoalsAmount = 3;
    /// <summary>
    /// Comparers that CompareTo tries in order; the first nonzero result decides. Type is compared
    /// before scope, scope before status, and so on down the chain.
    /// </summary>
    private List<Func<AchievementWithProgress, AchievementWithProgress, int>> compareAchievementWithProgressMethods =
        new List<Func<AchievementWithProgress, AchievementWithProgress, int>>
    {
        TypeCompare,
        ScopeCompare,
        StatusCompare,
        GroupCompare,
        OrderCompare,
        ShowProgressCompare,
        ProgressCompare,
    };
    /// <summary>
    /// The same chain without the status and progress comparers, used to sort manifest entries that
    /// carry no progress.
    /// </summary>
    private List<Func<Achievement, Achievement, int>> compareAchievementMethods = new List<Func<Achievement, Achievement, int>>
    {
        TypeCompare,
        ScopeCompare,
        GroupCompare,
        OrderCompare,
        ShowProgressCompare,
    };

    public AwardsManager()
    {
    }

    private void Awake()
    {
        // Registers this instance with the service factory and subscribes to achievement-ready
        // events. Unity calls Awake before Start.
        CommonServiceFactory.Register(this);
        RegisterDomainEventHandlers();
    }

    private void RegisterDomainEventHandlers()
    {
        DomainEvents.RegisterDomainEventHandler<AchievementsReadyToCompleteEvent>(OnAchievementsReadyToComplete);
    }

    private System.Collections.IEnumerator Start()
    {
        var gamesManager = CommonServiceFactory.GetService<Dice.Client.Modules.Game.GamesManager>();
        var authManager = CommonServiceFactory.GetService<AuthenticationManager>();
        // Waits frame by frame until services are initialized, the player is ready to play and
        // game summaries are loaded. Only then is the first, unforced fetch issued.
        yield return new WaitWhile(() => !AppConfig.IsTorneVikServicesInitialized || !authManager.IsReadyToPlay || !gamesManager.SummariesLoaded);
        UpdateAwards(false);
    }

    public UserAchievementsV4Dto UserProgress
    {
        get { return this._cache == null ? null : this._cache.UserAchievements; }
    }

    public bool AwardsPopulated
    {
        get { return this._awardsPopulated; }
    }

    public bool HasSeenDailyAchievements()
    {
        // DateTime.MinValue is treated as meaning no date has been stored yet.
        var cacheTime = LocalStorage.GetObject<DateTime>(DailyAchievementCacheFileName);
        // Returns true and stores the current server time only when a date is stored and its
        // calendar day differs from the server's current day. When no date is stored, the method
        // returns false and stores nothing.
        if (cacheTime != DateTime.MinValue && cacheTime.Date != NetworkService.ApproximateServerTime.Date)
        {
            CacheDailyAchievementSeen(NetworkService.ApproximateServerTime);
            return true;
        }

        return false;
    }

    private void CacheDailyAchievementSeen(DateTime time)
    {
        // The save is started without being awaited.
        LocalStorage.SaveObjectAsync(DailyAchievementCacheFileName, time);
    }

    private string DailyAchievementCacheFileName
    {
        get { return Path.Combine(IOUtility.PersistentDataPath, "DailyAchievementSeenCache-v2.dat"); }
    }

    public List<VanityItem> QueuedUnlockedVanityItems
    {
        get
        {
            if (_queuedUnlockedVanityItems != null)
            {
                return  _queuedUnlockedVanityItems;
            }
            return  null;
        }
    }

    public int XpForNextLevel
    {
        get
        {
            // Threshold of the lowest level not yet reached. It is 0 when no level award is
            // Unavailable or none are loaded.
            var awardWithProgress = NextLevel;
            if (awardWithProgress != null)
            {
                return awardWithProgress.MetricQuantity;
            }

            return 0;
        }
    }

    public AchievementWithProgress NextLevel
    {
        get
        {
            // LevelAwards is sorted by level ascending, so the first Unavailable entry is the
            // lowest unreached level.
            foreach(AchievementWithProgress award in LevelAwards)
            {
                if(award.Status == AchievementStatus.Unavailable)
                {
                    return award;
                }
            }
            return null;
        }
    }

    public UserAchievementsV4Dto UserAwards
    {
        get
        {
            // Hands back a fresh empty DTO rather than null when nothing usable is cached. Writes
            // made to that instance are not kept anywhere.
            if(IsEmpty)
            {
                return new UserAchievementsV4Dto();
            }
            return _cache.UserAchievements;
        }
    }

    public List<Achievement> AllAwards
    {
        get { return _allAwards; }
    }

    public List<AchievementWithProgress> MetaAwards
    {
        get
        {
            // Each read builds a new filtered list from _cache.
            return new AwardsFilterBuilder().SetType(AchievementType.Meta).Filter(this._cache);
        }
    }

    public List<AchievementWithProgress> LevelAwards
    {
        get
        {
            var awards = new AwardsFilterBuilder().SetType(AchievementType.Level).Filter(this._cache);
            // Sorts by level number ascending. A pair that includes a null entry compares as
            // equal.
            awards.Sort(delegate(AchievementWithProgress s1, AchievementWithProgress s2)
                        {
                            if (s1 == null || s2 == null)
                                return 0;
                            return s1.GetLevelAchievementMetadataDto().Level.CompareTo(s2.GetLevelAchievementMetadataDto().Level);
                        });
            return awards;
        }
    }

    public List<AchievementWithProgress> DailyAwards
    {
        get
        {
            return new AwardsFilterBuilder().SetScope(AchievementScope.Daily).Filter(this._cache);
        }
    }

    public List<AchievementWithProgress> AllAwardsInProgress
    {
        get
        {
            // A filter with no constraints yields every cached achievement with its progress.
            return new AwardsFilterBuilder().Filter(this._cache);
        }
    }

    /// <summary>
    /// The xp value for the achievement representing the current level.
    /// </summary>
    public int XpForCurrentLevel
    {
        get
        {
            //To get this value, search for the achievement representing the current level, and grab it's metric

            //Grab current level
            var level = Level;

            var xpForCurrentLevel = 0;
            
            //Search through level awards for the value representing this level
            foreach(AchievementWithProgress award in LevelAwards)
            {
                LevelAchievementMetadataDto metaData = award.GetLevelAchievementMetadataDto();
                if(metaData.Level == level)
                {
                    //We found our match, this achievement's metric value is the xp needed for this level
                    xpForCurrentLevel = award.MetricQuantity;
                }
            }

            return xpForCurrentLevel;
        }
    }

    public int Level
    {
        get
        {
            // Computed lazily on first read after the cache changes. ComputeLevelAsync also fills
            // it in the background.
            if (this._level == null)
            {
                ComputeLevel();
            }

            return this._level ?? 1;
        }
    }

    private void ComputeLevel()
    {
        // Takes its level from the highest reached level award. With no such award, or one without
        // metadata, the level is 1. Example: awards 1 to 4 reached and 5 Unavailable gives level
        // 4. A metadata level of 0 is raised to 1 by Mathf.Max.
        var award = CurrentLevel;
        var level = 1;

        if (award != null)
        {
            if (!string.IsNullOrEmpty(award.Metadata))
            {
                var data = award.GetLevelAchievementMetadataDto();
                level = Mathf.Max(data.Level, 1);
            }
            else
            {
                level = 1;
            }
        } 
        else
        {
            level = 1;
        }
        this._level = level;
    }

    public AchievementWithProgress CurrentLevel
    {
        get
        {
            AchievementWithProgress current = null;
            // Scans the level-sorted list and keeps the last award whose status is not
            // Unavailable. That is the highest level either reached or waiting to be claimed.
            foreach(AchievementWithProgress award in LevelAwards)
            {
                if (award.Status != AchievementStatus.Unavailable)
                    current = award;
            }
            return current;
        }
    }

    public List<AchievementWithProgress> ShowableAwards
    {
        get
        {
            // Returns the live list, which SetShowableAwards clears and refills on each rebuild.
            return _showableAwards;
        }
    }

    public List<LineItemAdjustmentDto> DailyGoalsCompletedRewards
    {
        get
        {
            return _dailyGoalCompletedRewards;
        }
    }

    public bool HasAwardedDailyGoalsCompleted
    {
        get
        {
            return _hasAwardedDailyGoalsCompleted;
        }
    }

    IEnumerator SetShowableAwards(Action onComplete = null)
    {
        // Polled by the coroutine and cleared by the background job's completion callback.
        var populateBackground = true;

        // Reports step progress for all cached achievements to the platform achievement service
        // before the rebuild.
        Dice.Client.GoogleAchievementsService.SetStepsForAchievements(AllAwardsInProgress);

        List<AchievementWithProgress> metaAwards = null;
        Dictionary<string, AchievementWithProgress> achievements = null;

        CommonServiceFactory.GetService<BackgroundWork>().ScheduleBackgroundWork(() =>
        {
            // Background step: skips meta and level achievements and groups the rest by metric
            // name, with its dotted prefix removed, keeping one achievement per metric.
            achievements = new Dictionary<string, AchievementWithProgress>();

            var achievementsWithProgress = AllAwardsInProgress;

            // The sort order decides which entry wins for each metric.
            achievementsWithProgress.Sort(CompareTo);

            foreach (var currentAchievement in achievementsWithProgress)
            {
                var awardType = currentAchievement.Type;
                if (awardType == AchievementType.Meta ||
                    awardType == AchievementType.Level)
                {
                    continue;
                }

                var metric = GetMetricWithoutPrefix(currentAchievement.Metric);

                // The first entry for a metric is stored. A later entry replaces it while the
                // stored one is Complete or Daily-scoped. Example: a Daily "a.wins" sorted ahead
                // of a non-daily "b.wins" is replaced by the latter.
                if (!achievements.ContainsKey(metric)
                    || achievements[metric].Status == AchievementStatus.Complete
                    || achievements[metric].Scope == AchievementScope.Daily
                    )
                {
                    achievements[metric] = currentAchievement;
                }
            }

            // ActiveGoals also reads _cache inside the background job.
            metaAwards = ActiveGoals;

        },
        () =>
        {
            // Completion step: the list is reset and filled with the active goals first.
            _showableAwards.Clear();

            if (metaAwards != null)
            {
                _showableAwards.AddRange(metaAwards);
            }

            populateBackground = false;
        });

        // Resumes after the completion callback has run. The per-metric winners are then appended
        // after the goals, in Dictionary key order rather than sort order.
        yield return new WaitWhile(() => populateBackground);

        foreach (var metric in achievements.Keys)
        {
            _showableAwards.Add(achievements[metric]);
        }

        if (onComplete != null)
            onComplete();
    }

    public void UpdateAwards(bool force = false)
    {
        // Refetches when nothing is cached, when forced, or when more than 30 minutes of server
        // time have passed. Example: last update 10:00 and now 10:31 gives 31 > 30, so it
        // refetches; at exactly 10:30 it does not.
        if (this._cache == null || force || (NetworkService.ApproximateServerTime - this._lastUpdate).TotalMinutes > UpdateTimer)
        {
            // A fetch starts unless both requests are still marked in progress. Starting it clears
            // _awardsPopulated until a callback sets it again.
            if (_populateAwardsInProgress == false ||
                _populateAwardManifestInProgress == false)
            {
                _populateAwardsInProgress = true;
                _populateAwardManifestInProgress = true;
                _awardsPopulated = false;

                PopulateFromServer();
            }
        }
    }

    public bool IsEmpty
    {
        // Also true when a reply arrived with an empty achievement list.
        get { return this._cache == null || this._cache.Achievements.Count == 0; }
    }

    private List<AchievementWithProgress> ActiveGoals
    {
        get
        {
            // Keyed by metric without prefix, so no two goals track the same metric.
            Dictionary<string, AchievementWithProgress> metaMap = new Dictionary<string, AchievementWithProgress>();

            // If no meta achievement matches this filter, no goals are returned at all. The same
            // builder is narrowed further below for the non-daily candidates.
            AwardsFilterBuilder levelUpFilter = new AwardsFilterBuilder().SetType(AchievementType.Meta).SetAchievement(new AchievementWithProgress());

            if (levelUpFilter.Filter(_cache).Count == 0)
            {
                return new List<AchievementWithProgress>();
            }

            // Unclaimed daily meta goals go in first, unless their ValidTo has passed in server
            // time.
            AwardsFilterBuilder filter = new AwardsFilterBuilder().SetScope(AchievementScope.Daily).SetStatus(AchievementStatus.Unavailable).SetType(AchievementType.Meta);

            List<AchievementWithProgress> metaAchievements = filter.Filter(_cache);
            metaAchievements.Sort(CompareTo);

            foreach (var achievement in metaAchievements)
            {
                if (achievement.Status == AchievementStatus.Unavailable)
                {
                    if (achievement.ValidTo != null && achievement.ValidTo < NetworkService.ApproximateServerTime)
                        continue;

                    // Dictionary.Add throws ArgumentException when the key is already present.
                    metaMap.Add(GetMetricWithoutPrefix(achievement.Metric), achievement);
                }
            }

            // Non-daily, meta-scope, Unavailable goals then fill the remaining slots in sorted
            // order, skipping metrics already taken. Example: two daily goals leave one slot,
            // which the first sorted meta goal on a new metric takes.
            List<AchievementWithProgress> achievementWithProgress =
                levelUpFilter
                .SetScope(AchievementScope.Meta)
                .SetStatus(AchievementStatus.Unavailable)
                .Filter(_cache);

            achievementWithProgress.Sort(CompareTo);

            foreach (AchievementWithProgress achievement in achievementWithProgress)
            {
                if (metaMap.Count < ActiveGoalsAmount && !metaMap.ContainsKey(GetMetricWithoutPrefix(achievement.Metric)))
                {
                    metaMap.Add(GetMetricWithoutPrefix(achievement.Metric), achievement);
                    if (metaMap.Count == ActiveGoalsAmount)
                        break;
                }
            }

            List<AchievementWithProgress> finalmetaAchivements = new List<AchievementWithProgress>();

            foreach (string key in metaMap.Keys)
            {
                finalmetaAchivements.Add(metaMap[key]);
            }

            // The final list is re-sorted, so nothing depends on the dictionary's enumeration
            // order.
            finalmetaAchivements.Sort(CompareTo);

            return finalmetaAchivements;
        }
    }

    /// <summary>
    /// Runs the progress-aware comparer chain. Zero means every comparer tied.
    /// </summary>
    private int CompareTo(AchievementWithProgress x, AchievementWithProgress y)
    {
        foreach (var method in compareAchievementWithProgressMethods)
        {
            var val = method(x, y);
            if (val != 0)
                return val;
        }
        return 0;
    }

    private int CompareTo(Achievement x, Achievement y)
    {
        foreach (var method in compareAchievementMethods)
        {
            var val = method(x, y);
            if (val != 0)
                return val;
        }
        return 0;
    }

    /// <summary>
    /// Meta type sorts first; every other pair of differing types ties.
    /// </summary>
    private static int TypeCompare(Achievement x, Achievement y)
    {
        if (x.Type == y.Type)
            return 0;

        if (x.Type == AchievementType.Meta)
            return -1;

        if (y.Type == AchievementType.Meta)
            return 1;

        return 0;
    }

    /// <summary>
    /// Daily scope sorts first; every other pair of differing scopes ties.
    /// </summary>
    private static int ScopeCompare(Achievement x, Achievement y)
    {
        if (x.Scope == y.Scope)
            return 0;

        if (x.Scope == AchievementScope.Daily)
            return -1;

        if (y.Scope == AchievementScope.Daily)
            return 1;

        return 0;
    }

    /// <summary>
    /// Orders HasBeenClaimed, then Available, then Unavailable, then any other status. Example:
    /// Available vs Unavailable gives -1. Unavailable vs Available passes every check and gives 1.
    /// </summary>
    private static int StatusCompare(AchievementWithProgress x, AchievementWithProgress y)
    {
        if (x.Status == y.Status)
            return 0;

        if (x.Status == AchievementStatus.HasBeenClaimed)
            return -1;

        if (x.Status == AchievementStatus.Available && y.Status != AchievementStatus.HasBeenClaimed)
            return -1;

        if (x.Status == AchievementStatus.Unavailable && y.Status != AchievementStatus.HasBeenClaimed && y.Status != AchievementStatus.Available)
            return -1;

        return 1;
    }

    private static int GroupCompare(Achievement x, Achievement y)
    {
        // Missing metadata or null group data counts as a tie, so later comparers decide.
        if (string.IsNullOrEmpty(x.Metadata) || string.IsNullOrEmpty(y.Metadata))
            return 0;
        var metaX = x.GetAchievementGroupMetaData();
        var metaY = y.GetAchievementGroupMetaData();

        if (metaX == null || metaY == null) return 0;

        return metaX.GroupSortOrder.CompareTo(metaY.GroupSortOrder);
    }

    private static int OrderCompare(Achievement x, Achievement y)
    {
        // Ascending by Order, computed by subtraction.
        return x.Order - y.Order;
    }

    private static int ShowProgressCompare(Achievement x, Achievement y)
    {
        // Awards that show progress sort before those that do not.
        if (x.ShowProgress == y.ShowProgress)
            return 0;

        if (x.ShowProgress)
            return -1;

        return 1;
    }

    private static int ProgressCompare(AchievementWithProgress x, AchievementWithProgress y)
    {
        // Compares only when both awards show progress; a higher completion fraction sorts first.
        // Example: 3/4 = 0.75 vs 1/2 = 0.5 gives -1, so the 75% award comes first.
        if (!x.ShowProgress || !y.ShowProgress)
            return 0;

        var progressX = (float)x.MetricProgress / x.MetricQuantity;
        var progressY = (float)y.MetricProgress / y.MetricQuantity;

        if (progressX == progressY)        return 0;

        if (progressX < progressY)
            return 1;

        return -1;
    }

    public string GetMetricWithoutPrefix(string metric)
    {
        // Keeps the segment after the last dot and drops empty segments. "daily.wins" and "wins"
        // both give "wins", and "a.b." gives "b". An empty or all-dot metric leaves no segments,
        // so the indexing throws.
        var components = metric.Split(new[] { "." }, StringSplitOptions.RemoveEmptyEntries);
        return components[components.Length - 1];
    }

    /// <summary>
    /// Get the progress of all currently showable achievements as a 
    /// map of achievement id -> progress value.
    /// 
    /// Indexed by achievement ID, value is progress of current value
    /// </summary>
    public Dictionary<int, int> GetAchievementProgressMap()
    {
        // Returns null rather than an empty map when nothing is showable.
        if (ShowableAwards != null && ShowableAwards.Count > 0)
        {
            Dictionary<int, int> mappedValues = new Dictionary<int, int>();

            foreach (var ach in ShowableAwards)
            {
                // Add throws if two showable entries share an Id. Progress is cast to int.
                mappedValues.Add(ach.Id, (int)ach.MetricProgress);
            }

            return mappedValues;
        }

        return null;
    }

    private void CreditRewards(List<AchievementWithProgress> achievements)
    {
        // The totals are nullable, so a missing total stays null through the additions and is
        // stored as 0.
        int? inventory = UserAwards.StarsInInventory;
        int? statsEarned = UserAwards.TotalStarsEarned;

        foreach (AchievementWithProgress achievement in achievements)
        {
            foreach (var reward in achievement.AchievementRewards.NullSafeEnumerable())
            {
                // Only rewards keyed "Stars" change the star totals. Every reward, stars included,
                // is also adjusted in the local inventory.
                if (reward.CommodityKey != null &&
                    "Stars" == reward.CommodityKey)
                {
                    inventory += reward.Quantity;
                    statsEarned += reward.Quantity;
                }

                CommonServiceFactory.GetService<InventoryService>().AdjustInventoryLocally(reward.CommodityKey, reward.Quantity.Value);
            }
        }

        // Stars receives the updated earned total.
        UserAwards.StarsInInventory = inventory ?? 0;
        UserAwards.Stars = statsEarned ?? 0;
    }

    public int CountReadyForCompletion()
    {
        var count = 0;
        // Counts showable awards that are Available or HasBeenClaimed.
        foreach (var award in ShowableAwards)
        {
            if (award.Status == AchievementStatus.Available || award.Status == AchievementStatus.HasBeenClaimed)
            {
                count++;
            }
        }
        return count;
    }

    private bool SetAchievementProgress(AchievementWithProgress achievement, int progressQuantity)
    {
        // Marks the award Available once progress meets or exceeds the target; otherwise the
        // status is left as it was. Example: quantity 10 and progress 10 returns true.
        achievement.MetricProgress = progressQuantity;
        var hasBeenCompleted = achievement.MetricProgress >= achievement.MetricQuantity;
        if (hasBeenCompleted)
        {
            achievement.Status = AchievementStatus.Available;
        }
        return hasBeenCompleted;
    }

    public void RecordAchievementCompletion(AchievementWithProgress achievement)
    {
        List<AchievementWithProgress> achievements = new List<AchievementWithProgress>();
        achievements.Add(achievement);
        RecordAchievementCompletion(achievements);
    }

    public void RecordAchievementCompletion(List<AchievementWithProgress> achievements)
    {
        // An empty list sends no request and leaves every flag unchanged.
        if (achievements.Count == 0)
            return;

        bool levelUp = false;

        // Stays false until the level recompute after the server reply.
        _awardsPopulated = false;

        List<AchievementWithProgress> completedLevels = new List<AchievementWithProgress>();

        var networkRequest = CommonServiceFactory.GetService<Dice.Client.Modules.Networking.DiceNetworkRequestFactory>()
            .CompleteAward(achievements, response =>
            {
                // Rewards are credited and the cache replaced only on a successful reply that
                // includes achievements. The level recompute further down runs on every reply.
                if (response.Error == null && response.Data.Achievements != null)
                {
                    CreditRewards(achievements);

                    Dice.Client.GoogleAchievementsService.ClaimAchievement(achievements);

                    CommonServiceFactory.GetService<Dice.Client.Modules.Economy.InventoryManager>().ForceUpdate();

                    // This builder is first narrowed to Available meta awards and read from the
                    // old cache before the cache is replaced. Later it is widened with
                    // SetStatus(null) and run over the new cache.
                    AwardsFilterBuilder filter = new AwardsFilterBuilder().SetType(AchievementType.Meta);

                    List<AchievementWithProgress> previousCompleted =
                        filter.SetStatus(AchievementStatus.Available).Filter(_cache);

                    _cache = response.Data;

                    _level = null;

                    _hasAwardedDailyGoalsCompleted = _cache.CompletedAllDailyAchievements;
                    if (_cache.UserReceivedDailyAchievementReward)
                    {
                        // Appends to the list rather than replacing it, then announces that the
                        // daily goals are completed.
                        _dailyGoalCompletedRewards.AddRange(_cache.DailyAchievementRewards);
                        DomainEvents.Raise(new DailyGoalsCompletedEvent());
                    }

                    //In some cases not all awards are loaded into the awards progress
                    //get value again
                    if (!previousCompleted.IsNullOrEmpty())
                    {
                        // A meta award that previousCompleted.Contains matches, using the type's
                        // equality, and that now reads Unavailable is marked HasBeenClaimed
                        // locally.
                        var currentAwards =
                            filter.SetStatus(null).Filter(_cache);

                        foreach (var award in currentAwards)
                        {
                            var prev = previousCompleted.Contains(award) ? award : null;

                            if (prev != null && prev.Status == AchievementStatus.Unavailable)
                            {
                                prev.Status = AchievementStatus.HasBeenClaimed;
                            }
                        }
                    }

                    // Stays true only when the new cache holds no Available level awards.
                    // Otherwise levelUp is set and the level-up path runs after the recompute.
                    var awardLevelJustEarned = true;
                    filter = new AwardsFilterBuilder();
                    completedLevels = filter.SetStatus(AchievementStatus.Available).SetType(AchievementType.Level).Filter(_cache);

                    if (!completedLevels.IsNullOrEmpty())
                    {
                        levelUp = true;
                        awardLevelJustEarned = false;
                    }

                    filter = new AwardsFilterBuilder();
                    var completedAwards = filter.SetStatus(AchievementStatus.Available).Filter(_cache);

                    // Keeps only the Available awards that grant vanity items and queues each
                    // one's first reward item. Other awards are removed in place, and i-- keeps
                    // the index on the element that moved into the removed slot.
                    for (int i = 0; i < completedAwards.Count; i++)
                    {
                        if (CommonServiceFactory.GetService<VanityItemManager>().IsVanityItemAwardingAchievement(completedAwards[i]))
                        {
                            if (completedAwards[i].AchievementRewards != null && 
                                completedAwards[i].AchievementRewards.Count > 0 &&
                                completedAwards[i].AchievementRewards[0] != null)
                            {
                                _queuedUnlockedVanityItems.Add(new VanityItem(completedAwards[i].AchievementRewards[0].CommodityKey));
                            }
                        }
                        else
                        {
                            completedAwards.RemoveAt(i);
                            i--;
                        }
                    }

                    // Vanity awards trigger another completion round trip, which repeats this
                    // whole process. The refresh and the AwardCompleted notice happen only on a
                    // round with no vanity awards and no level earned.
                    if (completedAwards.NullSafeCount() > 0)
                    {
                        RecordAchievementCompletion(completedAwards);
                    }
                    else if (awardLevelJustEarned)
                    {
                        RaisePropertyChanged("Awards");
                        StartCoroutine(SetShowableAwards(
                            () =>
                            {
                                RaisePropertyChanged("AwardCompleted");
                            })
                            );
                    }
                }

                // Runs outside the success branch, so _awardsPopulated becomes true again even
                // after a failed reply.
                ComputeLevelAsync(() =>
                {
                    _awardsPopulated = true;

                    if (levelUp)
                    {
                        LeveledUpProcess(completedLevels);
                    }
                });
            });

        NetworkService.QueueNetworkRequest(networkRequest);
    }

    private void LeveledUpProcess(List<AchievementWithProgress> completedLevels)
    {
        // Expects a non-empty list. The last entry gives the level reported in the event, and a
        // missing metadata string gives 1.
        var level = 1;

        if (!string.IsNullOrEmpty(completedLevels[completedLevels.Count - 1].Metadata))
        {
            var data = completedLevels[completedLevels.Count - 1].GetLevelAchievementMetadataDto();
            level = Mathf.Max(data.Level, 1);
        }

        DomainEvents.Raise(new LeveledUpEvent { LevelReached = level, Achievement = completedLevels[completedLevels.Count - 1] });

        var commodityService = CommonServiceFactory.GetService<CommodityService<TorneVik.Dice.Common.DiceCommodityDto>>();

        foreach (AchievementWithProgress acl in completedLevels)
        {
            // Frame rewards are unlocked for the local session before the completion request is
            // sent.
            foreach (var ar in acl.AchievementRewards)
            {
                TorneVik.Dice.Common.DiceCommodityDto vc = commodityService.CommodityManifest.GetCommodity(ar.CommodityKey);
                if (vc.CategoryKey == "VanityFrames")
                {
                    var vanityItemManager = CommonServiceFactory.GetService<VanityItemManager>();
                    vanityItemManager.UnlockItemForLocalSession(VanityItemManager.VanityFrameDomain, vanityItemManager.GetVanityItem(VanityItemManager.VanityFrameDomain, ar.CommodityKey));
                }
            }
        }

        // Completing the levels is another round trip. If that reply again holds Available level
        // awards, this method runs again.
        RecordAchievementCompletion(completedLevels);
        CommonServiceFactory.GetService<VanityItemManager>().ClaimPendingVanityItemAchievements();
    }



    /* @param onComplete:Action A function to complete after the background
     * level compute is complete.
     */
	private void ComputeLevelAsync(Action onComplete)
	{
        // ComputeLevel runs as the background job and onComplete in its completion callback. A
        // null onComplete is allowed.
        CommonServiceFactory.GetService<BackgroundWork>().ScheduleBackgroundWork(
            () =>
            {                
                ComputeLevel();
            }, 
            () =>
            {
                if (onComplete != null)
                    onComplete();
            });
	}

    public void ClearQueuedUnlockedVanityItems()
    {
        _queuedUnlockedVanityItems.Clear();
    }

    private void PopulateFromServer()
    {
        // The progress and manifest requests are queued back to back, and each callback clears
        // only its own in-progress flag.
        var networkRequest = CommonServiceFactory.GetService<Dice.Client.Modules.Networking.DiceNetworkRequestFactory>().GetAwards((response) =>
        {
            // A failed or empty reply leaves the old cache and _lastUpdate untouched.
            if (response != null && response.Data != null && response.Data.Achievements != null && response.Error == null)
            {
                _cache = response.Data;

                _hasAwardedDailyGoalsCompleted = _cache.CompletedAllDailyAchievements;

                _level = null;

                // After a successful fetch: rebuild the showable list, stamp _lastUpdate,
                // recompute the level, notify listeners, then run any pending level-up.
                StartCoroutine(SetShowableAwards(() =>
                {
                    _lastUpdate = NetworkService.ApproximateServerTime;
                    ComputeLevelAsync(() =>
                    {
                        _awardsPopulated = true;

                        RaisePropertyChanged("Awards");
                        
                        DomainEvents.Raise(new AwardsUpdatedEvent());

                        AwardsFilterBuilder filter = new AwardsFilterBuilder();
                        var levelJustEarned = filter.SetStatus(AchievementStatus.Available).SetType(AchievementType.Level).Filter(_cache);
                        if (!levelJustEarned.IsNullOrEmpty())
                        {
                            LeveledUpProcess(levelJustEarned);
                        }
                    });
                }));
            }

            // Cleared as soon as the reply arrives, before the rebuild and the recompute finish.
            _populateAwardsInProgress = false;
        });

        NetworkService.QueueNetworkRequest(networkRequest);

        networkRequest = CommonServiceFactory.GetService<Dice.Client.Modules.Networking.DiceNetworkRequestFactory>().GetAwardsManifest((response) =>
        {
            if (response != null)
            {
                if (response.Data != null &&
                    response.Data.Achievements != null &&
                    response.Error == null)
                {
                    var allAwards = response.Data.Achievements;

                    CommonServiceFactory.GetService<BackgroundWork>().ScheduleBackgroundWork(
                        () =>
                        {
                            // The manifest is sorted in the background with the comparer chain
                            // that has no progress comparers.
                            allAwards.Sort(CompareTo);
                        },
                        () =>
                        {
                            // The sorted list is swapped in whole in the completion callback.
                            _allAwards = allAwards;
                            _awardsPopulated = true;
                            RaisePropertyChanged("Awards");
                            _populateAwardManifestInProgress = false;
                        });
                }
                else
                {
                    _populateAwardManifestInProgress = false;
                }
            }
            else
            {
                _populateAwardManifestInProgress = false;
            }
        });

        NetworkService.QueueNetworkRequest(networkRequest);
    }

    public bool PopulateInProgress
    {
        get { return _populateAwardsInProgress || _populateAwardManifestInProgress; }
    }

    /// <summary>
    /// Debug command that raises the level-up event for an existing level award and changes no
    /// stored state.
    /// </summary>
    [Opencoding.CommandHandlerSystem.CommandHandler(Name = "levelUp", Description = "Shows the level up overlay")]
    public void ShowLevelUpOverlay(int newLevel)
    {
        if (newLevel < 1)
        {
            Debug.Log("This new level does not exist");
            return;
        }

        // Matches titles of the form "Level  N", with two spaces. When several awards match, the
        // last one wins.
        string levelName = "Level  " + newLevel;

        AchievementWithProgress achievemt = null;

        AwardsFilterBuilder filter = new AwardsFilterBuilder();

        List<AchievementWithProgress> filterAchivements = filter.SetType(AchievementType.Level).Filter(_cache);

        foreach (AchievementWithProgress item in filterAchivements)
        {
            if (item != null)
            {
                if (item.Title == levelName)
                {
                    achievemt = item;
                }
            }
        }

        if (achievemt != null)
            DomainEvents.Raise(new LeveledUpEvent { LevelReached = newLevel, Achievement = achievemt });
        else
            Debug.Log("Couldn't find the level");
    }

    public List<AchievementWithProgress> GetDailyGoals(int max)
    {
        // Copies DailyAwards and keeps at most the first max entries. A negative max makes
        // GetRange throw.
        var achievements = new List<AchievementWithProgress>(DailyAwards);
        if (achievements.Count > max)
        {
            achievements = achievements.GetRange(0, max);
        }

        return achievements;
    }

    public IEnumerable<LineItemAdjustmentDto> GetDailyGoalProspectiveRewards()
    {
        // Returns the cached list itself, or an empty sequence when there is no cache or no
        // rewards.
        if (_cache != null && _cache.DailyAchievementRewards.NullSafeAny())
        {
            return _cache.DailyAchievementRewards;
        }

        return Enumerable.Empty<LineItemAdjustmentDto>();
    }

    public void HandleNewCompletedAchievements(List<AchievementWithProgress> achievementsCompleted, Dictionary<string, List<RewardModel>> communityEventPVPRewards, bool shouldForceUpdate)
    {
        if (achievementsCompleted != null && achievementsCompleted.Count > 0)
        {
            var showTimedAchievementToast = Singleton<FeatureService>.Instance.HasFeature("DiceUXV5");

            // Refreshes before handling. Vanity-dice awards are then completed with the server one
            // request each.
            UpdateAwards(shouldForceUpdate);

            foreach (var achievementWithProgress in achievementsCompleted)
            {
                if (CommonServiceFactory.GetService<VanityItemManager>().IsVanityDiceAwardingAchievement(achievementWithProgress))
                {
                    RecordAchievementCompletion(achievementWithProgress);
                }
            }

            // Only the first three awards get toasts. Vanity-dice toasts enqueue themselves from a
            // callback, while the rest are batched.
            if (achievementsCompleted.Count > 3)
            {
                achievementsCompleted = achievementsCompleted.GetRange(0, 3);
            }

            var list = new List<Toast>();

            foreach (var achievementWithProgress in achievementsCompleted)
            {
                if (achievementWithProgress == null)
                {
                    continue;
                }

                if (CommonServiceFactory.GetService<VanityItemManager>().IsVanityDiceAwardingAchievement(achievementWithProgress))
                {
                    new VanityItemUnlockedToast(achievementWithProgress, VanityItemManager.VanityDiceDomain, (toasts) =>
                    {
                        CommonServiceFactory.GetService<ToasterManager>().Enqueue(toasts);
                    });
                }
                else if (achievementWithProgress.Scope == AchievementScope.Meta || achievementWithProgress.Scope == AchievementScope.Level)
                {
                    var toast = new AchievementToast(achievementWithProgress);
                    list.Add(toast);
                }
                else
                {
                    var toast = new DailyAchievementToast(achievementWithProgress);
                    list.Add(toast);
                }
            }

            CommonServiceFactory.GetService<ToasterManager>().Enqueue(list);


            // Event rewards become toasts only for events the event manager knows; unknown event
            // names are skipped.
            if (communityEventPVPRewards != null)
            {
                var pvpRewardsToasts = new List<Toast>();
                foreach (var pvpRewardForEvent in communityEventPVPRewards)
                {
                    var eventName = pvpRewardForEvent.Key;
                    var communityEventManager = CommonServiceFactory.GetService<CommunityEventManager>();
                    var communityEvent = communityEventManager.GetEvent(eventName);
                    if (communityEvent != null)
                    {
                        foreach (var pvpReward in pvpRewardForEvent.Value)
                        {
                            pvpRewardsToasts.Add(new EventCurrencyEarnedToast(communityEvent, pvpReward));
                        }
                    }
                }

                CommonServiceFactory.GetService<ToasterManager>().Enqueue(pvpRewardsToasts);
            }
        }
    }

    void OnAchievementsReadyToComplete(AchievementsReadyToCompleteEvent data)
    {
        var achievementIds = data.AchievementIds;
        if (achievementIds.NullSafeAny())
        {
            var achievementsCompleted = new List<AchievementWithProgress>();
            foreach (var achievementId in achievementIds)
            {
                // Ids are looked up only in ShowableAwards, and missing ids are ignored.
                // SingleOrDefault throws if two showable entries share an id.
                var achievement = ShowableAwards.SingleOrDefault(x => x.Id == achievementId);
                if (achievement != null)
                {
                    achievementsCompleted.Add(achievement);
                }
            }

            if (achievementsCompleted.NullSafeAny())
            {
                // Forces a refresh, since these completions came from outside the normal fetch
                // cycle.
                HandleNewCompletedAchievements(achievementsCompleted, null, true);
            }
        }
    }
}
