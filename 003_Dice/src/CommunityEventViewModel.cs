/*
 * Drives the community event screen: it waits until the event manager reports its events ready,
 * takes the current event, loads that event's content, colors and dice sprites, and exposes
 * bindable properties that work out text, visible tiers and progress-bar fractions from the
 * player's inventory quantity and the community total. Start, the manager's "CommunityEvents"
 * change and every OnEnable all route through IntializeEvent, which refreshes the _event and
 * _content fields that nearly every property reads. Changes are pushed with RaisePropertyChanged,
 * where a null name refreshes everything, and the countdown is raised again every frame in Update.
 * OnEnable also compares personal points with a last-seen value to queue a reward toast.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using TorneVik.Client.Services;
using System;
using System.Collections.Generic;
using RentaFen;
using Dice.Client;
using Dice.Client.Modules.Economy;
using Dice.Client.Modules.Localization;
using TorneVik.Common;

public class CommunityEventViewModel : ViewModel
{
    /// <summary>
    /// Serialized page scroller that NextPage and PreviousPage hand off to; it must be assigned in
    /// the inspector or those calls throw.
    /// </summary>
    [SerializeField]
    private HorizontalPageSnapScrollRect scrollRect;

    /// <summary>
    /// Set in Start; IntializeEvent null-checks it because Unity runs OnEnable before Start, so the
    /// first initialization can happen before this is assigned.
    /// </summary>
    private CommunityEventManager _eventManager;

    /// <summary>
    /// One slot per die face, filled in order by the asset callback, so texture i lands in slot i
    /// and is read by the property for face i + 1.
    /// </summary>
    private UnityEngine.Sprite[] _diceImages = new Sprite[6];
    /// <summary>
    /// Current event; null until the manager has one, and nearly every property returns null, zero,
    /// false or a fixed fraction while it is null.
    /// </summary>
    private CommunityEventModel _event;

    /// <summary>
    /// Visual content for the current event key; may be null, in which case sprite properties
    /// return null and color properties use CommunityEventColors defaults.
    /// </summary>
    private CommunityEventContent _content;
    public CommunityEventViewModel() { }
    
    /// <summary>
    /// Runs as a coroutine: it resolves services, subscribes to manager changes before waiting, so
    /// a change that arrives during the wait also reinitializes, then polls once per frame until
    /// CommunityEventsReady and initializes.
    /// </summary>
    private IEnumerator Start()
    {
        // Until this runs, PlayerEventCurrency returns 0, which is what the first OnEnable (before
        // Start) sees.
        _inventoryService = CommonServiceFactory.GetService<InventoryService>();
        _eventManager = CommonServiceFactory.GetService<CommunityEventManager>();
        // Only the "CommunityEvents" property name re-runs initialization; every other change from
        // the manager is ignored.
        _eventManager.OnPropertyChanged += (propertyName) =>
        {
            if (propertyName == "CommunityEvents")
            {
                IntializeEvent();
            }
        };

        while (!_eventManager.CommunityEventsReady)
        {
            yield return null;
        }

        _event = _eventManager.CurrentEvent;
        IntializeEvent();
    }

    /// <summary>
    /// Only the presence of the key name + "Ftue" matters, not its stored value; for an event named
    /// "Spring" the key is "SpringFtue", written at the end of IntializeEvent.
    /// </summary>
    private bool FtueViewed(string name)
    {
        if (PlayerPrefs.HasKey(name + "Ftue"))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Null when there is no current event.
    /// </summary>
    public string Name => _event?.Name;

    /// <summary>
    /// Pushes the leaderboard view held by the Views service onto the root view stack.
    /// </summary>
    public void EnterLeaderboards()
    {
        CommonServiceFactory.GetService<RootViewStack>().Push(CommonServiceFactory.GetService<Views>().CommunityEventLeaderboardView, false, true);
    }

    /// <summary>
    /// The FTUE check for this screen runs only when this component is active and enabled at the
    /// moment the segue completes.
    /// </summary>
    public override void HandleSegueComplete()
    {
        base.HandleSegueComplete();
        if (isActiveAndEnabled)
        {
            CommonServiceFactory.GetService<FtueManager>().CheckFtue(ScreenTrigger.CommunityEvent, false);
        }
    }

    /// <summary>
    /// Refreshes _event from the manager, then, if there is an event, loads its content and colors,
    /// requests the dice sprites, updates the help screen and shows help on first view; it always
    /// ends with a refresh-all raise so bindings clear when no event exists.
    /// </summary>
    private void IntializeEvent()
    {
        // When the manager is not yet set, _event keeps its earlier value, which is null on the
        // first call.
        if (_eventManager != null)
        {
            _event = _eventManager.CurrentEvent;
        }
        if (_event != null)
        {
            // _event is only ever assigned from _eventManager, so a non-null event here implies
            // the manager is set.
            _content = _eventManager.GetEventContent(_event.Key);
            if (_content != null)
            {
                _content.EventColors.SetDefaultColors();
                _content.EventColors.SetEventColors();
            }
            // An empty commodity means no dice reward was found; the loop takes the first
            // completion reward in the "VanityDice" category and stops.
            var commodity = String.Empty;
            foreach (var reward in _event.CommunityGoalConfig.CompletionRewards)
            {
                if (reward.CategoryKey == "VanityDice")
                {
                    commodity = reward.CommodityKey;
                    break;
                }
            }

            // Without a dice reward no sprites are requested, and _diceImages keeps whatever it
            // already held.
            if (commodity != String.Empty)
            {
                var manager = CommonServiceFactory.GetService<CommodityAssetManager>();
                // The coroutine is started on the asset manager rather than on this component, so
                // its lifetime follows that manager; the callback copies the textures, raises each
                // face property, then raises a full refresh.
                manager.StartCoroutine(manager.GetCommunityDice(commodity, (textures) =>  
                {
                    for (int i = 0; i < textures.Length; i++)
                    {
                        _diceImages[i] = textures[i];
                    }

                    RaisePropertyChanged("OneDiceImage", OneDiceImage);
                    RaisePropertyChanged("TwoDiceImage", TwoDiceImage);
                    RaisePropertyChanged("ThreeDiceImage", ThreeDiceImage);
                    RaisePropertyChanged("FourDiceImage", FourDiceImage);
                    RaisePropertyChanged("FiveDiceImage", FiveDiceImage);
                    RaisePropertyChanged("SixDiceImage", SixDiceImage);
                    RaisePropertyChanged(null, null);
                }));
            }

            // The help screen view model receives the event and content only when it is registered
            // as a service at this point.
            if (CommonServiceFactory.ServiceExists<CommunityEventHelpScreenViewModel>())
            {
                CommonServiceFactory.GetService<CommunityEventHelpScreenViewModel>().UpdateCommunityEventData(_event, _content);
            }

            // First view of an event name on this device shows help; the key is written whether or
            // not ShowHelp found a help screen to push.
            if (!FtueViewed(_event.Name))
            {
                ShowHelp();
                PlayerPrefs.SetString(_event.Name + "Ftue", "Viewed");
            }
        }

        // A null property name asks bindings to re-read every property, and this runs even when no
        // event exists.
        RaisePropertyChanged(null, null);
    }

    /// <summary>
    /// Raised every frame so the countdown text rebuilds and stays current.
    /// </summary>
    void Update()
    {
        RaisePropertyChanged(nameof(CountdownText), CountdownText);
    }

    /// <summary>
    /// Registers this instance as a service and as the Views entry for the community event screen,
    /// so other code such as the help flow can reach it.
    /// </summary>
    void OnLoaded()
    {
        CommonServiceFactory.Register(this);
        CommonServiceFactory.GetService<Views>().CommunityEventView = this;
    }

    /// <summary>
    /// Reinitializes on every enable, then checks whether personal points crossed a new benchmark
    /// since the last-seen value and, if so, queues a toast for the highest one reached.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        IntializeEvent();

        if (_event != null && _event.PersonalGoalConfig != null)
        {
            // Last-seen personal points for this event key, read from the manager before the
            // current value is handed back to it.
            var lastSeenPersonalPoints = CommonServiceFactory.GetService<CommunityEventManager>().GetLastSeenPersonalProgress(_event.Key);
            var currentPersonalPoints = PlayerEventCurrency;
            CommonServiceFactory.GetService<CommunityEventManager>().SetLastSeenCommunityProgress(_event.Key, currentPersonalPoints);

            // Nothing is toasted unless points grew since the last-seen value.
            if (currentPersonalPoints > lastSeenPersonalPoints)
            {
                // Benchmark counts at the old and new point values; a toast follows only when the
                // count went up.
                var previousPersonalBenchmarksPassed = PersonalGoalModelExtensions.GetBenchMarksPassed(_event.PersonalGoalConfig, lastSeenPersonalPoints);
                var currentPersonalBenchmarksPassedPlusScratch = PersonalGoalModelExtensions.GetBenchMarksPassed(_event.PersonalGoalConfig, currentPersonalPoints);

                if (currentPersonalBenchmarksPassedPlusScratch > previousPersonalBenchmarksPassed)
                {
                    // Guards the index below: with 3 threshold rewards and 4 benchmarks passed it
                    // returns. Only the reward for the highest benchmark passed is toasted, so
                    // moving from 1 to 3 passed shows only ThresholdRewards[2].
                    if (_event.PersonalGoalConfig.ThresholdRewards.Count < currentPersonalBenchmarksPassedPlusScratch)
                    {
                        return;
                    }
                    var reward = new RewardModel();
                    reward.CommodityKey = _event.PersonalGoalConfig.ThresholdRewards[currentPersonalBenchmarksPassedPlusScratch - 1].CommodityKey;
                    reward.Quantity = _event.PersonalGoalConfig.ThresholdRewards[currentPersonalBenchmarksPassedPlusScratch - 1].Quantity;

                    // Rewards with zero quantity produce no toast.
                    if (reward.Quantity > 0)
                    {
                        CommonServiceFactory.GetService<ToasterManager>().Enqueue(new EventRewardToast(_event, reward));
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Assigned in Start; read only by PlayerEventCurrency.
    /// </summary>
    private InventoryService _inventoryService;
    
    /// <summary>
    /// Pushes the help screen only if its view model is registered; otherwise it does nothing.
    /// </summary>
    public void ShowHelp()
    {
        if (CommonServiceFactory.ServiceExists<CommunityEventHelpScreenViewModel>())
        {
            CommonServiceFactory.GetService<RootViewStack>().Push(CommonServiceFactory.GetService<CommunityEventHelpScreenViewModel>(), true, true);
        }
    }

    public void NextPage()
    {
        scrollRect.NextPage();
    }

    public void PreviousPage()
    {
        scrollRect.PreviousPage();
    }

    /// <summary>
    /// Time left is the event end date minus approximate server time, formatted by FriendlyText and
    /// inserted into the localized template; returns null without an event.
    /// </summary>
    public string CountdownText
    {
        get
        {
            if (_event == null)
            {
                return null;
            }
            TimeSpan countdown = _event.EndDate - NetworkService.ApproximateServerTime;
            return string.Format(LocalizationManager.GetString("CommunityEventEnds", "Current Event Ends: {0}", "Countdown timer shown on community event."), countdown.FriendlyText(0));
        }
    }

    /// <summary>
    /// Each sprite property returns null when there is no content or no content map, and otherwise
    /// looks up its constant key in that map.
    /// </summary>
    public Sprite TopBannerTextImage => _content?.Content != null ? _content.Content[CommunityEventContentStrings.TopBannerTextImage] : null;
    public Sprite TopBannerBackgroundImage => _content?.Content != null ? _content.Content[CommunityEventContentStrings.TopBannerBackgroundImage] : null;
    public Sprite CommunityEnabledImage => _content?.Content != null ? _content.Content[CommunityEventContentStrings.CommunityEnabledImage] : null;
    public Sprite CommunityDisabledImage => _content?.Content != null ? _content.Content[CommunityEventContentStrings.CommunityDisabledImage] : null;
    public Sprite HeaderBackgroundTitleImage => _content?.Content != null ? _content.Content[CommunityEventContentStrings.HeaderBackgroundTitleImage] : null;
    public Sprite SectionHeaderBackgroundImage => _content?.Content != null ? _content.Content[CommunityEventContentStrings.SectionHeaderBackgroundImage] : null;
    public Sprite EventLobbyIcon => _content?.Content != null ? _content.Content[CommunityEventContentStrings.EventLobbyIcon] : null;
    public Sprite CommunityEventBubble => _content?.Content != null ? _content.Content[CommunityEventContentStrings.CommunityEventBubble] : null;
    public Sprite CommunityEventHollowBubble => _content?.Content != null ? _content.Content[CommunityEventContentStrings.CommunityEventHollowBubble] : null;

    /// <summary>
    /// Commodity key of the event currency; PlayerEventCurrency looks up this key in the inventory.
    /// </summary>
    public string CommodityKey => _event?.CommodityKey;

    /// <summary>
    /// Null when there is no event.
    /// </summary>
    public string EventCurrencySprite => _event?.CommodityKey.GetSprite();

    /// <summary>
    /// Player's inventory quantity of the event commodity; 0 when the inventory service has not
    /// been set yet.
    /// </summary>
    public int PlayerEventCurrency
    {
        get
        {
            int points = 0;
            if (_inventoryService != null)
            {
                points = _inventoryService.Inventory.GetQuantity(CommodityKey);
            }
            return points;
        }
    }

    /// <summary>
    /// Plain concatenation of the point count and the currency sprite text, with no localization.
    /// </summary>
    public string PlayerCurrencyString => _event == null ? null : string.Format("{0}{1}", PlayerEventCurrency, EventCurrencySprite);
    
    public string PlayerCurrencyNeededString
    {
        get
        {
            // Fills the localized template with the personal threshold amount and the currency
            // sprite; null without an event or personal goal.
            return _event == null || _event.PersonalGoalConfig == null ? null : string.Format(LocalizationManager.GetString("PlayerNeededString", "{0}{1} to qualify for rewards!", "Showed in player progress on community event screen"), PersonalGoalModelExtensions.GetThresholdCurrency(_event.PersonalGoalConfig), EventCurrencySprite);
        }
    }

    /// <summary>
    /// Once nothing is left to earn it returns the localized all-earned text; otherwise LeanFormat
    /// fills the template with the amount left, the event currency sprite and the scratcher sprite,
    /// in that order.
    /// </summary>
    public string ScratcherCurrencyNeededString
    {
        get
        {
            if (_event == null || _event.PersonalGoalConfig == null)
            {
                return null;
            }

            if (_event.PersonalGoalConfig.GetUntilNextReward(PlayerEventCurrency) == 0)
            {
                return LocalizationManager.GetString("AllCommunityRewardsEarned", "You have earned all rewards for this event!", "Shown in player progress on community event if there are no further rewards");
            }

            string scratcherSprite = CommodityStringHelper.GetSprite("Scratcher");
            string contentString = LocalizationManager.GetString("ScratcherNeededString", "~~ left to earn 1~", "Shown in player progress on community event screen once goal is met");

            return _event == null ? null : string.Format(contentString.LeanFormat(PersonalGoalModelExtensions.GetUntilNextReward(_event.PersonalGoalConfig, PlayerEventCurrency), EventCurrencySprite,scratcherSprite));
        }
    }

    public string PlayerNeededForCommunity
    {
        get
        {
            // Uses PlayerCurrencyUntilCommunity, which goes negative once the player passes the
            // threshold.
            return _event == null ? null : string.Format(LocalizationManager.GetString("PlayerNeedsForCommunity", "Earn {0}{1} more to qualify for:", "Shown at bottom of community event screen"), PlayerCurrencyUntilCommunity.ThousandsFormattedString(), EventCurrencySprite);
        }
    }

    /// <summary>
    /// The three tier slots form a sliding window over Tiers: normally last passed, next, and the
    /// one after. When the last passed tier is the final or second-to-last tier, the window pins to
    /// the final three. With five tiers T0 to T4, last passed T1 gives T1, T2, T3, and last passed
    /// T3 or T4 gives T2, T3, T4. The pinned case indexes tierCount - 3.
    /// </summary>
    public CommunityTierModel TierOne
    {
        get
        {
            if (_event == null || _event.CommunityGoalConfig == null)
            {
                return null;
            }
            var tierCount = _event.CommunityGoalConfig.Tiers.NullSafeCount();
            if (_event.CommunityGoalConfig.GetLastPassed(CommunityEventCurrency) == _event.CommunityGoalConfig.GetLastTier() || _event.CommunityGoalConfig.GetLastPassed(CommunityEventCurrency) == _event.CommunityGoalConfig.Tiers[tierCount - 2])
            {
                return _event.CommunityGoalConfig.Tiers[tierCount - 3];
            }
            return _event.CommunityGoalConfig.GetLastPassed(CommunityEventCurrency);
        }
    }

    /// <summary>
    /// Same window as TierOne: the second-to-last tier in the pinned case, otherwise the result of
    /// GetNext.
    /// </summary>
    public CommunityTierModel TierTwo
    {
        get
        {
            if (_event == null || _event.CommunityGoalConfig == null)
            {
                return null;
            }
            var tierCount = _event.CommunityGoalConfig.Tiers.NullSafeCount();
            if (_event.CommunityGoalConfig.GetLastPassed(CommunityEventCurrency) == _event.CommunityGoalConfig.GetLastTier() || _event.CommunityGoalConfig.GetLastPassed(CommunityEventCurrency) == _event.CommunityGoalConfig.Tiers[tierCount - 2])
            {
                return _event.CommunityGoalConfig.Tiers[tierCount - 2];
            }
            return _event.CommunityGoalConfig.GetNext(CommunityEventCurrency);
        }
    }

    /// <summary>
    /// Same window as TierOne: the final tier in the pinned case, otherwise the tier two places
    /// after the last passed one. If GetLastPassed returns something that is not an element of
    /// Tiers, the loop finds no match and null is returned.
    /// </summary>
    public CommunityTierModel TierThree
    {
        get
        {
            if (_event == null || _event.CommunityGoalConfig == null)
            {
                return null;
            }
            var tierCount = _event.CommunityGoalConfig.Tiers.NullSafeCount();
            if (_event.CommunityGoalConfig.GetLastPassed(CommunityEventCurrency) == _event.CommunityGoalConfig.GetLastTier() || _event.CommunityGoalConfig.GetLastPassed(CommunityEventCurrency) == _event.CommunityGoalConfig.Tiers[tierCount - 2])
            {
                return _event.CommunityGoalConfig.GetLastTier();
            }          
            for (int i = 0; i < tierCount; i++)
            {
                if (_event.CommunityGoalConfig.Tiers[i] == _event.CommunityGoalConfig.GetLastPassed(CommunityEventCurrency))
                {
                    return _event.CommunityGoalConfig.Tiers[i + 2];
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Bar layout: 0.05 base, 0.15 per benchmark passed, and a share of 0.15 for progress within
    /// the current band, with 0.95 returned once the threshold is reached. With benchmarks [0, 100,
    /// 250, 500] and 175 points, if 1 benchmark is passed and 75 remain until the next, then
    /// tierTotal is 150, tierPercent is 0.15 × 75 / 150 = 0.075, and the result is 0.05 + 0.15 +
    /// 0.075 = 0.275.
    /// </summary>
    public float PlayerPercentage
    {
        get
        {            
            if (_event == null || _event.PersonalGoalConfig == null)
            {
                return          0.05f;
            }
            if (PlayerEventCurrency >= PersonalGoalModelExtensions.GetThresholdCurrency(_event.PersonalGoalConfig))
            {
                return 0.95f;
            }

            var goalModel = _event.PersonalGoalConfig;
            var goalTiersComplete = PersonalGoalModelExtensions.GetBenchMarksPassed(goalModel, PlayerEventCurrency);
            var playerBenchmarksList = PersonalGoalModelExtensions.GetBenchmarks(goalModel);
            var completePercent = 0.15f * goalTiersComplete;
            // Band width is the distance from the benchmark just passed to the next one in the
            // benchmark list.
            var tierTotal = playerBenchmarksList[goalTiersComplete + 1] - playerBenchmarksList[goalTiersComplete];
            // When the amount left exceeds the band width this share turns negative, which the
            // clamp below handles.
            var tierPercent = 0.15f * (((float)tierTotal - PersonalGoalModelExtensions.GetUntilNextReward(goalModel, PlayerEventCurrency)) / (float)tierTotal);
            const float basePercent = 0.05f;

            var resultsPercent = completePercent + tierPercent + basePercent;

            // IF the results percent make for a wrong looking progress bar
            // (scratchers left says "more left" but it doesn't look like it)
            // just set it to the base percentage.
            if (resultsPercent < basePercent)
            {
                return basePercent;
            }

            return resultsPercent;
        }
        // Assignments are discarded; the getter always recomputes the value.
        set { }
    }

    /// <summary>
    /// Progress past the threshold toward the next scratcher reward, scaled to 0.95, with 0.95
    /// itself returned when nothing is left to earn. If 1 band lies beyond the threshold of 500,
    /// with 100 left from 500 and another 100 from 600, then 650 points give target 600, range 100,
    /// fraction 0.5 and result 0.475.
    /// </summary>
    public float ScratcherPercentage
    {
        get
        {
            if (_event == null || _event.PersonalGoalConfig == null)
            {
                return 0;
            }
            if (PersonalGoalModelExtensions.GetUntilNextReward(_event.PersonalGoalConfig, PlayerEventCurrency) == 0)
            {
                return 0.95f;
            }
            var goalModel = _event.PersonalGoalConfig;
            var baseTimesPassed = 0f;
            var currency = PlayerEventCurrency;
            var thresholdCurrency = PersonalGoalModelExtensions.GetThresholdCurrency(_event.PersonalGoalConfig);
            // Counts benchmarks passed beyond those passed at the threshold; when this is not
            // positive the loop does not run and target stays at the threshold.
            var subTierCount = PersonalGoalModelExtensions.GetBenchMarksPassed(goalModel, currency) - PersonalGoalModelExtensions.GetBenchMarksPassed(goalModel, thresholdCurrency);
            var target = thresholdCurrency;
            for (int i = 0; i < subTierCount; i++)
            {
                // Each step moves target to the next reward point, so after the loop it marks the
                // start of the band the player is in.
                target += PersonalGoalModelExtensions.GetUntilNextReward(goalModel, target);
            }
            var range = PersonalGoalModelExtensions.GetUntilNextReward(goalModel, target);
            baseTimesPassed = ((float)currency - (float)target) / (float)range;
            return 0.95f * baseTimesPassed;
        }
    }

    /// <summary>
    /// Base 0.15 plus up to 0.35 for progress within the current band, and another 0.35 added when
    /// the next tier is the final one. If the last passed tier needs 1000, TierTwo needs 2000 and
    /// the community has 1500, the result is 0.15 + 0.35 × 500 / 1000 = 0.325.
    /// </summary>
    public float CommunityPercentage
    {
        get
        {
            if (_event == null || _event.CommunityGoalConfig == null)
            {
                return 0;
            }
            var basePercent = 0.15f;
            var range = 0f;
            // When the next tier is the final one, the band is measured between the window's
            // second and third slots, otherwise between its first and second.
            if (_event.CommunityGoalConfig.GetNext(CommunityEventCurrency) == _event.CommunityGoalConfig.Tiers[_event.CommunityGoalConfig.Tiers.Count - 1])
            {
                range = TierThree.EventCurrencyQuantity - TierTwo.EventCurrencyQuantity; 
                basePercent += 0.35f;
            }
            else
            {
                range = TierTwo.EventCurrencyQuantity - TierOne.EventCurrencyQuantity;
            }
            var tierPercent = 0.35f * (CommunityEventCurrency - _event.CommunityGoalConfig.GetLastPassed(CommunityEventCurrency).EventCurrencyQuantity) / (float)range;
            return basePercent + tierPercent;
        }
        // Assignments are discarded; the value is always computed.
        set { }
    }

    /// <summary>
    /// 0 when there is no event.
    /// </summary>
    public int CommunityEventCurrency => _event?.CommunityEventCurrency ?? 0;

    /// <summary>
    /// 0 without an event or personal goal; otherwise the amount GetUntilNextReward reports for the
    /// player's current points.
    /// </summary>
    public int PlayerCurrencyUntilNextReward => _event == null || _event.PersonalGoalConfig == null ? 0 : PersonalGoalModelExtensions.GetUntilNextReward(_event.PersonalGoalConfig, PlayerEventCurrency);

    /// <summary>
    /// Goes negative once the player passes the threshold; PersonalGoalMet tells which side
    /// applies.
    /// </summary>
    public int PlayerCurrencyUntilCommunity => _event == null || _event.PersonalGoalConfig == null ? 0 : _event.PersonalGoalConfig.GetThresholdCurrency() - PlayerEventCurrency;
    
    /// <summary>
    /// False without a personal goal; reaching exactly the threshold counts as met.
    /// </summary>
    public bool PersonalGoalMet => _event == null || _event.PersonalGoalConfig == null ? false : PlayerEventCurrency >= PersonalGoalModelExtensions.GetThresholdCurrency(_event.PersonalGoalConfig);
    
    /// <summary>
    /// Joins each reward of the first slot as formatted quantity plus commodity sprite, with a "+"
    /// on its own line between rewards; every access of TierOne re-runs the window selection.
    /// </summary>
    public string CommunityTierOneReward
    {
        get
        {
            if (_event == null || TierOne == null || TierOne.Rewards == null)
            {
                return null;
            }
            string reward = string.Empty;
            for (int i = 0; i < TierOne.Rewards.Count; i++)
            {
                if (i > 0)
                {
                    reward += "\n+\n";
                }
                reward += TierOne.Rewards[i].Quantity.ThousandsFormattedString() + TierOne.Rewards[i].CommodityKey.GetSprite();
            }
            return reward;
        }
    }

    /// <summary>
    /// Same joining as CommunityTierOneReward, over the second window slot.
    /// </summary>
    public string CommunityTierTwoReward
    {
        get
        {
            if (_event == null || TierTwo == null || TierTwo.Rewards == null)
            {
                return null;
            }
            string reward = string.Empty;
            for (int i = 0; i < TierTwo.Rewards.Count; i++)
            {
                if (i > 0)
                {
                    reward += "\n+\n";
                }
                reward += TierTwo.Rewards[i].Quantity.ThousandsFormattedString() + TierTwo.Rewards[i].CommodityKey.GetSprite();
            }
            return reward;
        }
    }

    /// <summary>
    /// Same joining as CommunityTierOneReward, over the third window slot.
    /// </summary>
    public string CommunityTierThreeReward
    {
        get
        {
            if (_event == null || TierThree == null || TierThree.Rewards == null)
            {
                return null;
            }
            string reward = string.Empty;
            for (int i = 0; i < TierThree.Rewards.Count; i++)
            {
                if (i > 0)
                {
                    reward += "\n+\n";
                }
                reward += TierThree.Rewards[i].Quantity.ThousandsFormattedString() + TierThree.Rewards[i].CommodityKey.GetSprite();
            }
            return reward;
        }
    }

    /// <summary>
    /// 0 when there is no event or the slot is empty, for each of the three slots.
    /// </summary>
    public int CommunityTierOneCurrency => _event == null || TierOne == null ? 0 : TierOne.EventCurrencyQuantity;

    public int CommunityTierTwoCurrency => _event == null || TierTwo == null ? 0 : TierTwo.EventCurrencyQuantity;

    public int CommunityTierThreeCurrency => _event == null || TierThree == null ? 0 : TierThree.EventCurrencyQuantity;
    
    /// <summary>
    /// Title of the community goal, or null without one.
    /// </summary>
    public string CommunityGoalText => _event == null || _event.CommunityGoalConfig == null ? null : _event.CommunityGoalConfig.Title;

    /// <summary>
    /// Strictly greater-than, so a community total of 1000 against a tier needing 1000 is not yet
    /// reached; the same rule holds for the two properties below.
    /// </summary>
    public bool CommunityTierOneReached
    {
        get
        {
            return _event == null || _event.CommunityGoalConfig == null ? false : _event.CommunityEventCurrency > TierOne.EventCurrencyQuantity;
        }
    }
    public bool CommunityTierTwoReached
    {
        get
        {
            return _event == null || _event.CommunityGoalConfig == null ? false : _event.CommunityEventCurrency > TierTwo.EventCurrencyQuantity;
        }
    }
    public bool CommunityTierThreeReached
    {
        get
        {
            return _event == null || _event.CommunityGoalConfig == null ? false : _event.CommunityEventCurrency > TierThree.EventCurrencyQuantity;
        }
    }

    /// <summary>
    /// The six personal flags test the same benchmark count against 0 through 5, so any flag being
    /// true implies all lower ones are true.
    /// </summary>
    public bool PersonalTierOne
    {
        get
        {
            return _event == null || _event.PersonalGoalConfig == null ? false : _event.PersonalGoalConfig.GetBenchMarksPassed(PlayerEventCurrency) > 0;
        }
    }

    public bool PersonalTierTwo
    {
        get
        {
            return _event == null || _event.PersonalGoalConfig == null ? false : _event.PersonalGoalConfig.GetBenchMarksPassed(PlayerEventCurrency) > 1;
        }
    }

    public bool PersonalTierThree
    {
        get
        {
            return _event == null || _event.PersonalGoalConfig == null ? false : _event.PersonalGoalConfig.GetBenchMarksPassed(PlayerEventCurrency) > 2;
        }
    }

    public bool PersonalTierFour
    {
        get
        {
            return _event == null || _event.PersonalGoalConfig == null ? false : _event.PersonalGoalConfig.GetBenchMarksPassed(PlayerEventCurrency) > 3;
        }
    }

    public bool PersonalTierFive
    {
        get
        {
            return _event == null || _event.PersonalGoalConfig == null ? false : _event.PersonalGoalConfig.GetBenchMarksPassed(PlayerEventCurrency) > 4;
        }
    }

    public bool PersonalTierSix
    {
        get
        {
            return _event == null || _event.PersonalGoalConfig == null ? false : _event.PersonalGoalConfig.GetBenchMarksPassed(PlayerEventCurrency) > 5;
        }
    }

    /// <summary>
    /// Formats the slot's required currency with the currency sprite; an empty slot shows 0, and
    /// the other two goal strings follow the same rule.
    /// </summary>
    public string CommunityTierOneGoal
    {
        get
        {
            if (_event == null || _event.CommunityGoalConfig == null)
            {
                return null;
            }
            return string.Format("{0}{1}", CommunityTierOneCurrency.ThousandsFormattedString(), EventCurrencySprite);
        }
    }

    public string CommunityTierTwoGoal
    {
        get
        {
            if (_event == null || _event.CommunityGoalConfig == null)
            {
                return null;
            }
            return string.Format("{0}{1}", CommunityTierTwoCurrency.ThousandsFormattedString(), EventCurrencySprite);
        }
    }

    public string CommunityTierThreeGoal
    {
        get
        {
            if (_event == null || _event.CommunityGoalConfig == null)
            {
                return null;
            }
            return string.Format("{0}{1}", CommunityTierThreeCurrency.ThousandsFormattedString(), EventCurrencySprite);
        }
    }
    /// <summary>
    /// Uses the final tier's quantity directly, independent of the three-slot window.
    /// </summary>
    public string CommunityCompletionText
    {
        get
        {
            if (_event == null || _event.CommunityGoalConfig == null)
            {
                return null;
            }
            return string.Format(LocalizationManager.GetString("CommunityCompletionv2", "Completion reward becomes available \nwhen Community collects {0}{1}", "Shown on community event details screen"), _event.CommunityGoalConfig.Tiers[_event.CommunityGoalConfig.Tiers.Count - 1].EventCurrencyQuantity.ThousandsFormattedString(), EventCurrencySprite);
        }
    }

    /// <summary>
    /// Slots 0 to 5 back faces one to six; each is null until the dice callback fills it.
    /// </summary>
    public Sprite OneDiceImage => _diceImages == null ? null : _diceImages[0];
    public Sprite TwoDiceImage => _diceImages == null ? null : _diceImages[1];
    public Sprite ThreeDiceImage => _diceImages == null ? null : _diceImages[2];
    public Sprite FourDiceImage => _diceImages == null ? null : _diceImages[3];
    public Sprite FiveDiceImage => _diceImages == null ? null : _diceImages[4];
    public Sprite SixDiceImage => _diceImages == null ? null : _diceImages[5];

    /// <summary>
    /// Each color returns the event's own color when content is loaded, and otherwise the matching
    /// CommunityEventColors default.
    /// </summary>
    public Color HeaderTextColor => _content == null ? CommunityEventColors.DefaultHeaderTextColor : _content.EventColors.HeaderTextColor;
    public Color TimerBackgroundColor => _content == null ? CommunityEventColors.DefaultTimerBackgroundColor : _content.EventColors.TimerBackgroundColor;
    public Color TimerTextColor => _content == null ? CommunityEventColors.DefaultTimerTextColor : _content.EventColors.TimerTextColor;
    public Color TopBannerBackgroundColor => _content == null ? CommunityEventColors.DefaultTopBannerBackgroundColor : _content.EventColors.TopBannerBackgroundColor;
    public Color BarColor => _content == null ? CommunityEventColors.DefaultBarColor : _content.EventColors.BarColor;
    public Color BarFillColor => _content == null ? CommunityEventColors.DefaultBarFillColor : _content.EventColors.BarFillColor;
    public Color ProgressEnabledColor => _content == null ? CommunityEventColors.DefaultProgressEnabledColor : _content.EventColors.ProgressEnabledColor;

    public Color ProgressDisabledColor => _content == null ? CommunityEventColors.DefaultProgressDisabledColor : _content.EventColors.ProgressDisabledColor;
    public Color TextColor => _content == null ? CommunityEventColors.DefaultTextColor : _content.EventColors.TextColor;
    public Color CommodityInlineColor => _content == null ? CommunityEventColors.DefaultCommodityInlineColor : _content.EventColors.CommodityInlineColor;
    public Color CommunityBubbleTextColor => _content == null ? CommunityEventColors.DefaultCommunityBubbleTextColor : _content.EventColors.CommunityBubbleTextColor;
    public Color CommunityBubbleSubtextColor => _content == null ? CommunityEventColors.DefaultCommunityBubbleSubtextColor : _content.EventColors.CommunityBubbleSubtextColor;
    public Color BubbleFillColor => _content == null ? CommunityEventColors.DefaultBubbleFillColor : _content.EventColors.BubbleFillColor;
    public Color BubbleOutlineColor => _content == null ? CommunityEventColors.DefaultBubbleOutlineColor : _content.EventColors.BubbleOutlineColor;
    public Color LeaderboardButtonStrokeColor => _content == null ? CommunityEventColors.DefaultLeaderboardButtonStrokeColor : _content.EventColors.LeaderboardButtonStrokeColor;
    public Color LeaderboardButtonPressedStrokeColor => _content == null ? CommunityEventColors.DefaultLeaderboardButtonPressedStrokeColor : _content.EventColors.LeaderboardButtonPressedStrokeColor;
    public Color ButtonFillColor => _content == null ? CommunityEventColors.DefaultButtonFillColor : _content.EventColors.ButtonFillColor;
    public Color ButtonTextColor => _content == null ? CommunityEventColors.DefaultButtonTextColor : _content.EventColors.ButtonTextColor;
    public Color LeaderboardButtonPressedFillColor => _content == null ? CommunityEventColors.DefaultLeaderboardButtonPressedFillColor : _content.EventColors.LeaderboardButtonPressedFillColor;
    public Color LeaderboardButtonPressedTextColor => _content == null ? CommunityEventColors.DefaultLeaderboardButtonPressedTextColor : _content.EventColors.LeaderboardButtonPressedTextColor;
    public Color BackgroundColor => _content == null ? CommunityEventColors.DefaultBackgroundColor : _content.EventColors.BackgroundColor;
    public Color CellBackgroundColor => _content == null ? CommunityEventColors.DefaultCellBackgroundColor : _content.EventColors.CellBackgroundColor;
    public Color DividerColor => _content == null ? CommunityEventColors.DefaultDividerColor : _content.EventColors.DividerColor;
    public Color CommunityDisabledTextColor => _content == null ? CommunityEventColors.DefaultCommunityDisabledTextColor : _content.EventColors.CommunityDisabledTextColor;
    public Color RewardBlockColor => _content == null ? CommunityEventColors.DefaultRewardBlockColor : _content.EventColors.RewardBlockColor;
    public Color RewardBlockTextColor => _content == null ? CommunityEventColors.DefaultRewardBlockTextColor : _content.EventColors.RewardBlockTextColor;
    public Color SectionHeaderTextColor => _content == null ? CommunityEventColors.DefaultSectionHeaderTextColor : _content.EventColors.SectionHeaderTextColor;
    public Color EventLobbyFillColor => _content == null ? CommunityEventColors.DefaultEventLobbyFillColor : _content.EventColors.EventLobbyFillColor;
    public Color EventLobbyStrokeColor => _content == null ? CommunityEventColors.DefaultEventLobbyStrokeColor : _content.EventColors.EventLobbyStrokeColor;

    /// <summary>
    /// Fires the "HeaderButton" trigger before popping the root view stack, so handlers run while
    /// this view is still on top.
    /// </summary>
    public void ClickBackButton()
    {
        this.RaiseTrigger("HeaderButton", null);
        CommonServiceFactory.GetService<RootViewStack>().Pop(null);
    }
}
