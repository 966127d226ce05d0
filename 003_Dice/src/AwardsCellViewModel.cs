/*
 * Binds one achievement to a cell in the awards menu and exposes its title, progress, reward,
 * timer and claim state as properties the view reads by name. SetData resets the per-cell state,
 * works out the group and the claimed flag, starts a once-per-second timer refresh when the
 * achievement has an end time, and then raises change notifications. Claiming runs in three
 * stages. ClaimAward logs analytics and fires animation triggers. An animation event then calls
 * FinishedExplode, which marks the cell claimed and starts the fly-to-avatar effect.
 * FinishedFlyToTarget records the completion once that effect's duration has passed.
 */
using Dice.Client;
using Dice.Client.Analytics;
using Dice.Client.Modules.Achievements;
using Dice.Client.Modules.Localization;
using RentaFen;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using TorneVik.Client.Services;
using TorneVik.Common;

public class AwardsCellViewModel : ViewModel
{
    /// <summary>
    /// Cached sprite returned by AchievementImage; it is reset to null only when there is no
    /// achievement.
    /// </summary>
    private Sprite _achievementImage = null;

    protected bool hasClaimed = false;
    /// <summary>
    /// Static, so one builder is shared by every cell; AchievementTitleText clears it before each
    /// use.
    /// </summary>
    private static StringBuilder _builder = new StringBuilder();

    protected Coroutine _updateTimerCoroutine;

    #region View Model Variables

    public AchievementWithProgress Achievement { get; set; }

    private AchievementGroup _group;
    private bool _hasGroup = false;
    #endregion

    AwardsMenuViewModel _parentView;
    bool _isDummyAchievement;

    protected override void Start()
    {
        base.Start();

        // Found once here, so UpdateTimer cannot check visibility and raises nothing until Start
        // has run.
        _parentView = GetComponentInParent<AwardsMenuViewModel>();
    }

    /// <summary>
    /// Loops forever, waking every second to refresh the countdown text; it ends only when the
    /// coroutine is stopped or replaced. Updates are skipped while the parent menu is hidden.
    /// </summary>
    protected IEnumerator UpdateTimer()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);

            if (_parentView != null && _parentView.IsVisible)
            {
                RaisePropertyChanged("EndTimerText", EndTimerText);
            }
        }
    }


    /// <summary>
    /// Cells can be rebound to new data, so every derived field is cleared first; otherwise a group
    /// or claimed flag from the previous achievement would carry over.
    /// </summary>
    public override void SetData(System.Object data)
    {
        Achievement = (AchievementWithProgress)data;
        hasClaimed = false;
        _group = default;
        _hasGroup = false;
        _isDummyAchievement = false;

        // Only real achievements with metadata get a group, a timer and a claimed flag; a dummy
        // achievement only sets its own flag.
        if (Achievement != null && Achievement.Metadata != null && Achievement.GetIsDummy() == false)
        {
            AchievementGroupMetadata metadata = Achievement.GetAchievementGroupMetaData();

            if(metadata != null) 
            {
            _group = metadata.AchievementGroup;
            _hasGroup = true;
            }

            if (Achievement.ValidTo.HasValue)
            {        
                // The coroutine handle is passed by reference so the helper can store the running
                // timer in the field.
                this.StartOrRestartCoroutine(ref _updateTimerCoroutine, UpdateTimer());
            }

            // Popped counts as already claimed here, as well as Rewarded.
            if (Achievement.Status == AchievementStatus.Rewarded
             || Achievement.Status == AchievementStatus.Popped)
            {
                hasClaimed = true;
            }
        }
        else if(Achievement != null && Achievement.GetIsDummy() == true)
        {
            _isDummyAchievement = true;
            RaisePropertyChanged("IsDummyAchievement", IsDummyAchievement);
        }

        RaisePropertyChanged("ProgressAmount", ProgressAmount);
        RaisePropertyChanged("ShowProgress", ShowProgress);
        RaisePropertyChanged("Claimable", Claimable);
        RaisePropertyChanged("HasClaimed", HasClaimed);
        RaisePropertyChanged("IsSelected", IsSelected);

        RaisePropertyChanged(null, null);
    }

    public bool IsDummyAchievement
    {
        get { return _isDummyAchievement; }
    }

    /// <summary>
    /// An achievement bound through SetData with status Popped already has hasClaimed set, so along
    /// that path only Earned gives true. After FinishedExplode it is false for every status.
    /// </summary>
    public bool Claimable
    {
        get
        {
            if (Achievement == null)
            {
                return false;
            }
            
            return (Achievement.Status == AchievementStatus.Popped || Achievement.Status == AchievementStatus.Earned) && !hasClaimed;
        }
    }

    public bool HasClaimed
    {
        get
        {
            return hasClaimed;
        }
    }

    /// <summary>
    /// The sprite is looked up again on every read when a group exists, and the rewarded variant is
    /// chosen when the status is Rewarded.
    /// </summary>
    public Sprite AchievementImage
    {
        get
        {
            if (_hasGroup)
            {
                _achievementImage = CommonServiceFactory.GetService<StaticImages>().AchievementImageSprite(_group, Achievement.Status == AchievementStatus.Rewarded, Achievement.Scope);
            }
            else if (Achievement == null)
            {
                _achievementImage = null;
            }

            return _achievementImage;
        }    
    }

    public string AchievementTitleText
    {
        get
        {
            if (Achievement != null)
            {
                // Example: title "Roll 10 doubles" with progress 3 of 10 becomes "Roll 10
                // doubles(3/10)", with the "(3/10)" part wrapped in the theme colour.
                if (ShowProgress && Achievement.Status != AchievementStatus.Rewarded)
                {
                    string amountString = string.Format("({0}/{1})", Achievement.MetricProgress, Achievement.MetricQuantity);

                    // Fallback green, used when the colour database has no progress-on-title
                    // entry.
                    Color testColor = new Color32(20, 152, 65, 255);
                    ColorDatabaseEntry progressEmbeddedOnTitleEntry = ActiveColorDatabase.Instance.ColorDatabase.GetEntry("WBThemeColorProgressEmbeddedOnTitle");
                    testColor = progressEmbeddedOnTitleEntry != null ? progressEmbeddedOnTitleEntry.colorValue : testColor;
                    amountString = CommodityStringHelper.ColorString(amountString, testColor);

                    _builder.Length = 0;
                    _builder.Append(Achievement.Title).Append(amountString);
                    return _builder.ToString();
                }

                return Achievement.Title;
            }

            return string.Empty;
        }
    }

    public string AchievementTitle
    {
        get
        {
            if (Achievement != null)
            {
                return Achievement.Title;
            }

            return string.Empty;
        }
    }

    public long ProgressAmount
    {
        get
        {
            if (Achievement != null)
            {
                return Achievement.MetricProgress;
            }

            return 0;
        }
    }

    public int MaximumProgressNeeded
    {
        get
        {
            if (Achievement != null)
            {
                return Achievement.MetricQuantity;
            }

            return 0;
        }
    }

    /// <summary>
    /// Rewarded achievements never show progress, whatever the achievement's own flag says.
    /// </summary>
    public bool ShowProgress
    {
        get
        {
            if (Achievement != null && Achievement.Status != AchievementStatus.Rewarded)
            {
                return Achievement.ShowProgress;
            }

            return false;
        }
    }

    public float AchievementProgress
    {
        get
        {
            if (Achievement != null && Achievement.ShowProgress && Achievement.Status != AchievementStatus.Rewarded)
            {
                // Example: progress 3 and quantity 10 give 0.3, a fraction from 0 to 1 for the
                // bar.
                return (float)Achievement.MetricProgress / (float)Achievement.MetricQuantity;
            }

            return 0;
        }

        // setter avoids warning
        // property or indexer cannot have void type
        set { }
    }

    public void DailyGoalTapped()
    {
        // The cell's own RectTransform is sent with the event, along with the achievement.
        var evt = new DailyGoalTappedEvent(Achievement, (RectTransform)transform);
        DomainEvents.Raise(evt);
    }

    public bool IsSelected
    {
        get
        {
            return _isSelected;
        }

        set
        {
            _isSelected = value;
            RaisePropertyChanged("IsSelected", IsSelected);
        }
    }

    private bool _isSelected;

    public string AchievementDescription
    {
        get
        {
            return (Achievement == null) ? string.Empty : Achievement.Description;
        }
    }

    /// <summary>
    /// Returns null when there is no end time or the end has passed; ShowTimer relies on that null.
    /// </summary>
    public string EndTimerText
    {
        get
        {
            string timeText = null;
            if (Achievement != null)
            {
                if (Achievement.ValidTo.HasValue)
                {
                    // Measured against approximate server time rather than the device clock.
                    TimeSpan time = (Achievement.ValidTo.Value - NetworkService.ApproximateServerTime);

                    if (time.TotalSeconds > 0)
                    {
                        timeText = string.Format(LocalizationManager.GetString("CellEndTimer", "Ends in: {0}", "Timer shown on event cell"), time.FriendlyText());
                    }
                }
            }

            return timeText;
        }
    }

    #region Team Event

    public string CommodityRewardQuantity
    {
        get
        {
            // Every link in the chain is checked, and a missing or non-positive first-reward
            // quantity falls through to "0".
            if (Achievement != null && Achievement.AchievementRewards != null && Achievement.AchievementRewards.Count > 0 && Achievement.AchievementRewards[0] != null && Achievement.AchievementRewards[0].Quantity.HasValue && Achievement.AchievementRewards[0].Quantity.Value > 0)
            {
                // Only the first reward is shown: the quantity, a line break, then the commodity's
                // sprite text.
                int quantity = Achievement.AchievementRewards[0].Quantity.Value;
                var builder = new StringBuilder(quantity.ThousandsFormattedString());
                builder.Append("\n");
                builder.Append(CommodityStringHelper.GetSprite(Achievement.AchievementRewards[0].CommodityKey));

                return builder.ToString();
            }

            return "0";
        }
    }

    public Sprite CommoditySprite
    {
        get
        {
            StaticImages staticImages = CommonServiceFactory.GetService<StaticImages>();

            if (Achievement != null && Achievement.AchievementRewards != null && Achievement.AchievementRewards.Count > 0)
            {
                return staticImages.CommodityImageSprite(Achievement.AchievementRewards[0].CommodityKey, true);
            }
            
            return null;
        }
    }

    public string CommodityAmountString
    {
        get
        {
            // Reads the first reward without checks; a null Quantity prints as an empty string.
            return Achievement.AchievementRewards[0].Quantity.ToString();
        }
    }

    public string CommodityString
    {
        get
        {
            if (Achievement != null && Achievement.AchievementRewards != null && Achievement.AchievementRewards.Count > 0 && Achievement.AchievementRewards[0].Quantity.HasValue)
            {
                // The size tag draws the commodity sprite five points smaller than the number.
                return string.Format("{0}<size=-5>{1}</size>", Achievement.AchievementRewards[0].Quantity.Value.ToString(), CommodityStringHelper.GetSprite(Achievement.AchievementRewards[0].CommodityKey));
            }

            return string.Empty;
        }
    }
    #endregion

    public AchievementStatus? Status
    {
        get
        {
            if (Achievement != null)
            {
                return Achievement.Status;
            }

            return null;
        }
    }
  
    /// <summary>
    /// Returns the remaining time in friendly form only for an end time still in the future; a
    /// missing or past end gives an empty string.
    /// </summary>
    public string TimeUntilEnd(DateTime? endTime)
    {
        if (endTime.HasValue)
        {
            TimeSpan timeLeft;
            if (endTime.HasValue && endTime.Value > NetworkService.ApproximateServerTime)
            {
                TimeSpan? eventEndTimeDifference = endTime.HasValue ? (endTime.Value - NetworkService.ApproximateServerTime) : (TimeSpan?)null;
                timeLeft = eventEndTimeDifference.Value;
            }
            else
            {
                return string.Empty;
            }

            return timeLeft.FriendlyText();
        }

        return string.Empty;

    }

    public bool ShowTimer
    {
        get
        {
            return !string.IsNullOrEmpty(EndTimerText);
        }
    }

    public virtual void ClaimAward()
    {
        // This only guards against cells already claimed. hasClaimed is set later, in
        // FinishedExplode, after the explode animation finishes.
        if (Achievement != null && !hasClaimed)
        {
            LogClaimAnalytics();

            RaiseTrigger("ClaimAward", null);
            RaiseTrigger("ClaimAchievementExplode", null);

            // DontRequireReceiver means nothing fails if no ancestor handles the overlay message.
            SendMessageUpwards("SetClaimAnimationOverlayVisibility", true, SendMessageOptions.DontRequireReceiver);
        }
    }

    protected void LogClaimAnalytics()
    {
        // Analytics are sent only when the feature flag is on and a GoalsViewModel service exists.
        if (Singleton<FeatureService>.Instance.HasFeature("DiceUXV5"))
        {
            var uxEvent = new UXV5AnalyticsEvent
            {
                ActionButton = "claim",
                ActionType = "click",
            };

            GoalsViewModel view = CommonServiceFactory.GetService<GoalsViewModel>();

            if (view != null)
            {
                // The achievements tab reports the achievement group as the module; any other tab
                // is reported as daily goals and uses the title as the card type.
                if (view.ActiveTab == GoalsViewModel.GoalTabs.Achievements)
                {
                    uxEvent.ScreenType = "goals_achievements";
                    uxEvent.ModuleName = Achievement.GetAchievementGroup().ToString();
                    uxEvent.CardType = "claim_award";
                }
                else
                {
                    uxEvent.ScreenType = "goals_general";
                    uxEvent.ModuleName = "daily_goals";
                    uxEvent.CardType = Achievement.Title;
                }

                DomainEvents.Raise(uxEvent);
            }
        }
    }

    //Called from unity animation event 
    public void FinishedExplode()
    {
        // Runs from an animation event, so hasClaimed becomes true only once the explode animation
        // ends. Claimable and HasClaimed are re-raised so the cell's bindings update.
        hasClaimed = true;
        RaisePropertyChanged("Claimable", Claimable);
        RaisePropertyChanged("HasClaimed", HasClaimed);
        HeaderViewModel headerViewModel = CommonServiceFactory.GetService<HeaderViewModel>();

        if (headerViewModel != null)
        {
            // Hierarchy path inside the header object; if the avatar is moved, the lookup fails
            // and the log below is written.
            const string path = "Grid/AvatarContainer/Avatar";

            Transform avatarTransform = headerViewModel.gameObject.transform.Find(path);

            if (avatarTransform != null)
            {
                RaiseTrigger("ClaimAchievementAnim", avatarTransform);

                var flyToTarget = GetComponentInChildren<FlyToTarget>();

                // The completion is recorded only through FinishedFlyToTarget, so it happens only
                // when both the avatar and a FlyToTarget child are found.
                if (flyToTarget != null)
                {
                    MojoApplication.StartApplicationCoroutine(FinishedFlyToTarget(flyToTarget.Duration));
                }
            }
            else
            {
                Debug.Log("Couldn't find the Avatar GameObject in header at : " + path + ". Please check if this has been moved elsewhere", this);
            }
        }
    }

    /// <summary>
    /// Waits for the fly animation to finish, then highlights the header avatar, records the
    /// completion with AwardsManager and raises the claimed event with the reward key.
    /// </summary>
    public IEnumerator FinishedFlyToTarget(float delay)
    {
        yield return new WaitForSeconds(delay);

        CommonServiceFactory.GetService<HeaderViewModel>().RaiseTrigger("HighlightAvatar", null);
        CommonServiceFactory.GetService<AwardsManager>().RecordAchievementCompletion(Achievement);
        DomainEvents.Raise(new AchievementClaimedEvent
        {
            RewardKey = Achievement.RewardCommodityKey
        });
    }    
}
