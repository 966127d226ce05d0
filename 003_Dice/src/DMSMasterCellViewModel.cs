using System.Collections;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;
using Dice.Client;
using Dice.Client.DiceMasters;
using Dice.Client.Modules.DiceMasters;
using RentaFen;
using Dice.Client.Modules.Localization;

using System.Linq;

public class MasterDataModel
{
    public MasterChallengeModel diceMaster;

    public MasterDataModel(MasterChallengeModel data)
    {
        diceMaster = data;
    }
}

/// <summary>
/// One cell of the ladder. SetData fills it from a master, and SetDMSElementState sets its progress
/// state for coloring and scrolling.
/// </summary>
public class DMSMasterCellViewModel : RentaFen.ViewModel
{
    private MasterChallengeModel _masterChallenge;    
    private bool _areMasterImagesStale = false;
    private TierModel _tier;
    private TowerInfoModel _tower;
    private int _masterIndex;
    private int _masterTierIndex;
    private float _masterAverageScore;
    private float _normalizedScore;

    private Sprite _backgroundTexture = null;

    private TowerMasterImages _masterImages = new TowerMasterImages();
    private TowerSkinColorSettings _colorSettings;

    private DMSElementTarget.State _elementState = DMSElementTarget.State.NotYetReached;

    protected override void OnEnable()
    {
        base.OnEnable();
        // Slight hack to prevent improper behavior on Android: if images were updated so we can scroll to the element but the
        // element was out of the screen we need to update them when we would just enable the gameobject
        if (_areMasterImagesStale)
        {
            _areMasterImagesStale = false;
            StartCoroutine(GetMasterImages());
        }
    }

    /// <summary>
    /// Method to set the DMS Element state to track the current challenge and colorization.
    /// </summary>
    /// <param name="targetState">Target state.</param>
    public void SetDMSElementState(DMSElementTarget targetState)
    {
        // Targets for other cells are ignored. Both the tier index and the master index must
        // match.
        if (targetState.TargetMasterIndex == _masterIndex && targetState.TargetTierIndex == _masterTierIndex)
        {
            _elementState = targetState.CurrentState;
            // If this is a valid challenge, scroll to it
            if (_elementState == DMSElementTarget.State.AlreadyReached || _elementState == DMSElementTarget.State.Reached)
            {
                // The true argument includes inactive children, so a disabled scroll target is
                // still found and turned on.
                RentaFen.ScrollToMe targetScroll = GetComponentInChildren<RentaFen.ScrollToMe>(true);
                if (targetScroll != null)
                {
                    targetScroll.gameObject.SetActive(true);
                }
            }
            RaiseAllPropertiesChanged();  // Quicker to raise all but could be optimized for updating both Master and Challenge Button colors only
        }
    }

    /// <summary>
    /// Returns true if this master challenge is one we can start.
    /// </summary>
    public bool CanChallenge
    {
        get
        {
            return _elementState == DMSElementTarget.State.AlreadyReached || _elementState == DMSElementTarget.State.Reached;
        }
    }

    /// <summary>
    /// Returns true if this challenge is completed, either already or by the user now.
    /// </summary>
    public bool IsCompleted
    {
        get
        {
            return _elementState == DMSElementTarget.State.AlreadyCompleted || _elementState == DMSElementTarget.State.Completed;
        }
    }

    public override void SetData(object data)
    {
        var master = (Dice.Client.DiceMasters.MasterChallenge)data;

        _tower = master.Tower;
        _masterChallenge = master.Dto;
        _masterIndex = master.IndexInTier;
        _tier = master.TierModel;
        _masterTierIndex = master.TierIndex;

        _colorSettings = TowerSkinColorSettings.Get(_tower);
        // The largest score is taken from the last master of the last tier.
        var maxScore = _tower.Tower.Tiers[_tower.Tower.Tiers.Length - 1].MasterChallenges[_tower.Tower.Tiers[_tower.Tower.Tiers.Length - 1].MasterChallenges.Length - 1].MaxScore;
        // Dividing by 2f keeps the half, so scores of 41 and 60 average to 50.5.
        _masterAverageScore = (_masterChallenge.MinScore + _masterChallenge.MaxScore) / 2f;
        _normalizedScore = _masterAverageScore / maxScore;
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(GetMasterImages());
        }
        else
        {
            _areMasterImagesStale = true;
        }

        RaisePropertyChanged();
    }

    /// <summary>
    /// Determines whether this master has been completed.
    /// </summary>
    /// <value><c>true</c> if this master is completed; otherwise, <c>false</c>.</value>
    public bool MasterComplete
    {
        get 
        {
            if (_tower == null)
            {
                return false;    
            }

            // Complete when the tier is before the current tier, or the tier is the current tier
            // and the index is before the current index.
            return _masterTierIndex < _tower.Status.TierIndex || (_masterTierIndex == _tower.Status.TierIndex && _masterIndex < _tower.Status.MasterChallengeIndex);
        }
    }

    public Color BackgroundTopColor
    {
        get
        {
            return _masterImages.MasterTopColor;
        }
    }

    public Color BackgroundStrokeColor
    {
        get
        {
            return _masterImages.MasterStrokeColor;
        }
    }

    public Color BackgroundBottomColor
    {
        get
        {
            return _masterImages.MasterBottomColor;
        }
    }

    /// <summary>
    /// Text color for master icon
    /// </summary>
    public Color ChallengeButtonTextColor
    {
        get
        {
            return _colorSettings.ChallengeButtonTextColor;
        }
    }

    /// <summary>
    /// Color for text covering avatar
    /// </summary>
    public Color ChallengeButtonBackgroundColor
    {
        get
        {
            return _colorSettings.ChallengeButtonBackgroundColor;
        }
    }

    /// <summary>
    /// Boolean to decide whether or not to display a small or large avatar
    /// </summary>
    public bool IsMasterAvatarSizeLarge
    {
        get
        {
            // Large only when a sprite exists for the current lock state and the master's size is
            // Large.
            return MasterAvatar != null && _masterChallenge.Master.Size == AvatarSize.Large;
        }
    }

    /// <summary>
    /// Master's avatar image.
    /// </summary>
    public Sprite MasterAvatar
    {
        get
        {
            if (IsLocked)
            {
                return _masterImages.LockedMasterAvatar;
            }
            return _masterImages.MasterAvatar;
        }
    }

    /// <summary>
    /// Master's locked avatar image.
    /// </summary>
    public Sprite LockedMasterAvatar
    {
        get
        {
            return _masterImages.LockedMasterAvatar;
        }
    }

    /// <summary>
    /// Getter for MasterName
    /// </summary>
    public string MasterName
    {
        get
        {
            return _masterChallenge.Master.Name;
        }
    }

    /// <summary>
    /// Getter for AverageScore
    /// </summary>
    public string AverageScore
    {
        get
        {
            if (IsLocked)
            {
                return LocalizationManager.GetString("Locked Difficulty", "???", "Difficulty level displayed when the Dice Master is locked.");
            }
            return _masterAverageScore.ToString();
        }
    }

    public bool IsHighestReached
    {
        get
        {
            if (_tower != null && _tower.Status != null && _tower.Status.HighestDefeatedChallenge != null)
            {
                // True for the master right after the highest defeated one in the same tier. For
                // example, defeated (2,3) marks cell (2,4).
                return (_masterTierIndex == _tower.Status.HighestDefeatedChallenge.TierIndex &&
                    _masterIndex == _tower.Status.HighestDefeatedChallenge.MasterChallengeIndex + 1);
            }
            return false;
        }
    }

    public bool IsWinStreak
    {
        get
        {
            return (_tower != null) && (_tower.Status.StreakCount > 0) && IsCurrentMaster;
        }
    }

    public bool IsCurrentMaster
    {
        get
        {
            if (_tower == null || _tower.Status == null)
            {
                return false;
            }

            // With nothing defeated yet, only the first master of the first tier is current.
            if (_tower.Status.CurrentHighestDefeatedChallenge == null)
            {
                return _masterTierIndex == 0 && _masterIndex == 0;
            }

            return (_masterTierIndex == _tower.Status.TierIndex && _masterIndex == _tower.Status.MasterChallengeIndex);
        }
    }

    /// <summary>
    /// Returns the tier index for the given Master Cell
    /// </summary>
    public int MasterTierIndex
    {
        get
        {
            return _masterTierIndex;
        }
    }

    /// <summary>
    /// Returns the master index within the given tier level for the given Master Cell
    /// </summary>
    public int MasterIndex
    {
        get
        {
            return _masterIndex;
        }
    }

    public bool IsCurrentInteractiveMaster
    {
        get
        {
            return IsCurrentMaster && GetParentViewModelValue<bool>("IsInteractive", true);
        }
    }

    public bool IsLocked
    {
        get
        {
            // Locked only when the tier is past both the highest defeated tier and the current
            // tier. With nothing defeated, every tier except 0 is locked.
            if (_tower.Status.HighestDefeatedChallenge != null)
            {
                return (_masterTierIndex > _tower.Status.HighestDefeatedChallenge.TierIndex && _masterTierIndex > _tower.Status.TierIndex);
            }

            return (_masterTierIndex != 0);
        }
    }

    /// <summary>
    /// Difficulty of the Master.
    /// </summary>
    public float Difficulty
    {
        get
        {
            // For example, min 40 and max 60 give an average of 50. With a top score of 200 that
            // normalizes to 0.25, so 0.1 + 0.225 = 0.325. The 0.95 cap applies from a normalized
            // 0.944 up.
            return Mathf.Min(0.1f + _normalizedScore * 0.9f, 0.95f);
        }
    }

    /// <summary>
    /// Texture for the background of the master cell.
    /// </summary>
    public Sprite BackgroundTexture
    {
        get
        {
            // Built once and cached. GetMasterImages clears the cache when theme colors are set,
            // so the next read rebuilds it.
            if (_backgroundTexture == null)
            {
                Color bottomColor = _masterImages.MasterBottomColor;
                Color topColor = _masterImages.MasterTopColor;
                int h = 256;
                Texture2D tex = new Texture2D(1, h);
                for  (int y = 0; y < tex.height; y++) 
                {
                    // The 1x256 gradient starts at the bottom color in row 0. The top row reaches
                    // 255/256 of the way to the top color.
                    var color = Color.Lerp(bottomColor, topColor, y / (float)tex.height);
                    tex.SetPixel(0, y, color);
                }
                tex.Apply();
                _backgroundTexture = TextureManager.BuildSprite(tex, Vector4.zero);
            }

            return _backgroundTexture;
        }
    }

    /// <summary>
    /// Big text (intended for current solved master location).
    /// </summary>
    public string CurrentMasterText
    {
        get
        {
            return LocalizationManager.GetString("You", "You", "Used over profile picture on current Master Challenge");
        }
    }

    /// <summary>
    /// Returns the tier level text that can be displayed for the master cell
    /// </summary>
    public string MasterLevelText
    {
        get
        {
            // The shown number is the distance from the parent's child count. With 5 siblings,
            // index 0 shows 5 and index 4 shows 1, so the number depends on how many cells share
            // the parent.
            return string.Format(LocalizationManager.GetString("MasterLevel", "{0} -{1}", "Used to display Dice Master level text where 0 is the tier level and 1 is the master index"), _tier.Name, Mathf.Abs(_masterIndex - transform.parent.childCount).ToString());
        }
    }

    /// <summary>
    /// Gets the Master Images
    /// </summary>
    private IEnumerator GetMasterImages()
    {
        // Colors are published before the avatar downloads, so the background updates without
        // waiting for them.
        if (_masterChallenge.Master.ThemeSettings != null)
        {
            _masterImages.MasterChallenge = _masterChallenge;
            _backgroundTexture = null;
            RaisePropertyChanged("BackgroundTopColor", BackgroundTopColor);
            RaisePropertyChanged("BackgroundStrokeColor", BackgroundStrokeColor);
            RaisePropertyChanged("BackgroundBottomColor", BackgroundBottomColor);
            RaisePropertyChanged("BackgroundTexture", BackgroundTexture);
        }

        if (_masterChallenge.Master.AvatarPathLarge != null)
        {
            // Downloads run one after another. A null sprite keeps whatever avatar was already
            // set.
            yield return StartCoroutine(CommonServiceFactory.GetService<TextureManager>().GetSprite(_masterChallenge.Master.AvatarPathLarge, texture =>
                {
                    if (texture != null)
                    {
                        _masterImages.MasterAvatar = texture;
                    }
                }
            ));
        }

        if (_masterChallenge.Master.LockedAvatarPathLarge != null)
        {
            yield return StartCoroutine(CommonServiceFactory.GetService<TextureManager>().GetSprite(_masterChallenge.Master.LockedAvatarPathLarge, texture =>
                {
                    if (texture != null)
                    {
                        _masterImages.LockedMasterAvatar = texture;
                    }
                }
            ));
        }


        // Runs only after both avatar loads finish.
        var dmsTowerVM = gameObject.GetComponentInParent<DMSTowerViewModel>();
        if (dmsTowerVM != null && dmsTowerVM.ChallengeButtonBackground == null)
        {
            // If play button isn't setup, yet, initialize its attributes.
            dmsTowerVM.RefreshChallengeButtonImages();
        }

        RaisePropertyChanged("LockedMasterAvatar", LockedMasterAvatar);
        RaisePropertyChanged("MasterAvatar", MasterAvatar);
        RaisePropertyChanged("IsMasterAvatarSizeLarge", IsMasterAvatarSizeLarge);
    }

    /// <summary>
    /// Called from MasterCell's animator notifying that an animation has finished.
    /// </summary>
    public void OnMasterCompletedAnimationFinished()
    {
        // SendMessageUpwards calls the method on this object and each parent up the hierarchy.
        SendMessageUpwards("OnAnyMasterCompletedAnimationFinished");
    }

    /// <summary>
    /// Localized, colorized master prizes string
    /// </summary>
    public string MasterPrizes
    {
        get
        {
            // Returns null rather than an empty string when there are no prizes.
            if (_masterChallenge == null || _masterChallenge.Rewards == null || _masterChallenge.Rewards.Length == 0)
            {
                return null;
            }

            return _masterChallenge.Rewards.GetRewardString(_colorSettings.HighestReachedTextColor);
        }
    }

    public string NextMatchTimeText
    {
        get
        {
            string nextMatchTimeText = null;

            // Nothing is shown while a match is in progress.
            if (_tower == null ||
                _tower.Status == null ||
                _tower.Status.MasterChallengeStatus == MasterChallengeStatus.InProgress)
            {
                return nextMatchTimeText;
            }

            bool canPlay = GetParentViewModelValue<bool>("CanPlay", false);

            if (canPlay == false)
            {
                if (_elementState == DMSElementTarget.State.AlreadyReached || _elementState == DMSElementTarget.State.Reached || _elementState == DMSElementTarget.State.Lost)
                {
                    if (_tower.Status.EntryStartTime != null && _tower.Status.EntryStartTime > NetworkService.ApproximateServerTime
                    && _tower.Status.EntryEndTime != null && _tower.Status.EntryEndTime < NetworkService.ApproximateServerTime)
                    {
                        // check to see if the challenge actually ENDED, not just past time for next start time;
                        // no need to display "next challenge X" if the whole tower ended!
                        return nextMatchTimeText;
                    }

                    if (_tower.Status.EntryStartTime == null)
                    {
                        return nextMatchTimeText;
                    }

                    var nextChallengeTime = _tower.Status.EntryStartTime.Value.ToLocalTime();
                    // Only DayOfYear is compared, so the year is ignored. AddDays(1) rolls over to
                    // 1 January, so the "tomorrow" check still works on 31 December.
                    bool nextChallengeIsTomorrow = nextChallengeTime.DayOfYear == NetworkService.ApproximateServerTime.ToLocalTime().AddDays(1).DayOfYear;
                    bool nextChallengeIsToday = nextChallengeTime.DayOfYear == NetworkService.ApproximateServerTime.ToLocalTime().DayOfYear;

                    if (nextChallengeIsTomorrow)
                    {
                        nextMatchTimeText = string.Format(LocalizationManager.GetString("DMSNextChallenge", null, null), nextChallengeTime.LocalizedTime("h:mm tt"));
                    }
                    else if (nextChallengeIsToday)
                    {
                        nextMatchTimeText = string.Format(LocalizationManager.GetString("DMSNextChallengeToday", null, null), nextChallengeTime.LocalizedTime("h:mm tt"));
                    }
                    else
                    {
                        // more than 2 days away
                        nextMatchTimeText = string.Format(LocalizationManager.GetString("DMSNextChallengeToday", null, null), nextChallengeTime.ToString("g"));
                    }

                    // A null PayAheadCost makes the lifted > comparison false, so no extra line is
                    // added.
                    if (_tower.Status.PayAheadCost != null && _tower.Status.PayAheadCost > 0)
                    {
                        // If they can potentially payahead, display another line.
                        nextMatchTimeText += "\n";
                        nextMatchTimeText += LocalizationManager.GetString("DMSNextChallengeOr", null, null);
                    }
                }
            }

            return nextMatchTimeText;
        }
    }
}
