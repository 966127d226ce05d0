/*
 * Drives a modal screen shown before and after a game against a tower challenge master. It covers
 * the pre-game preview, the loss screen and the chained win screens for master, tier and tower. A
 * DMSPrePostDto holds the game, master, tier, tower and a mutable display state. SetData stores
 * that object, and Refresh loads sprites asynchronously and raises property-change notifications
 * for the bound properties. Those properties derive texts, flags, rewards and chest sprites from
 * the state. PostContinue moves the state from PostWinMaster to PostWinTier to PostWinTower before
 * popping back to the tower view. Fresh start, pay-ahead and reset requests go to TowersManager or
 * the tower view.
 */
using Dice.Client;
using Dice.Client.DiceMasters;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.UI;
using RentaFen;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

public class DMSPrePostViewModel : ViewModel
{
    #region DMSPrePostDto
    /// <summary>
    /// Carries everything one screen instance shows: the display state, the finished game, the
    /// master challenge, its tier and the tower info. Its derived properties compute the streak and
    /// completion flags the view model binds to.
    /// </summary>
    public class DMSPrePostDto
    {
        /// <summary>
        /// Non-negative values are game-result screens and negative ones are info screens. The
        /// numeric order matters: streakLength tests state &gt;= PostWinMaster, so PostWinMaster,
        /// PostWinTier and PostWinTower all count as wins.
        /// </summary>
        public enum DisplayState
        {
            FreshStart = -4,
            None = -3,
            StreakInfo = -2,
            SkipWaitTime = -1,
            Pre = 0,
            PostLoss = 1,
            PostWinMaster = 2,
            PostWinTier = 3,
            PostWinTower = 4
        }

        /// <summary>
        /// A state of None makes SetData close the screen through Back instead of showing it.
        /// </summary>
        public DisplayState state = DisplayState.None;
        public GameModel gameModel;
        public MasterChallengeModel master;
        public TierModel tier;
        /// <summary>
        /// A snapshot of the tower's streak count taken when tower is assigned. Later changes to
        /// tower.Status do not update it until tower is set again.
        /// </summary>
        int _entryStreak;
        TowerInfoModel _tower;

        public TowerInfoModel tower
        {
            get
            {
                return _tower;
            }
            set
            {
                _tower = value;
                // The setter reads the just-stored value through the getter. A null tower or a
                // null Status gives a snapshot of 0.
                _entryStreak = tower != null && tower.Status != null ? tower.Status.StreakCount : 0;
            }
        }

        public bool isTie
        {
            get
            {
                return gameModel == null ? false : gameModel.Status == PvEGameStatus.Tie;
            }
        }

        /// <summary>
        /// Worked example with an entry streak of 3: any win state gives 4. PostLoss gives 3 when a
        /// fresh start is available and 0 otherwise. Pre and the info states give 3.
        /// </summary>
        public int streakLength
        {
            get
            {
                if (state >= DisplayState.PostWinMaster)
                {
                    return _entryStreak + 1;
                }
                if (state == DisplayState.PostLoss)
                {
                    return freshStartAvailable ? _entryStreak : 0;
                }
                return _entryStreak;
            }
        }

        /// <summary>
        /// Requires a tower whose status offers a resurrection option. It is false for a loss taken
        /// at streak 0, so zero-streak losses never offer a fresh start.
        /// </summary>
        public bool freshStartAvailable
        {
            get
            {
                return tower != null && tower.Status.ResurrectionOption != null && !zeroStreakLoss;
            }
        }

        public bool zeroStreakLoss
        {
            get
            {
                return state == DisplayState.PostLoss && _entryStreak == 0;
            }
        }

        /// <summary>
        /// Returns the second player of the game; gameModel must be non-null. Refresh checks both
        /// tower and gameModel before using this.
        /// </summary>
        public GamePlayerModel masterPlayer
        {
            get
            {
                return gameModel.Player2;
            }
        }

        /// <summary>
        /// Null when there is no game. The view model's PlayerScore turns that null into "???".
        /// </summary>
        public int? playerScore
        {
            get
            {
                return gameModel != null ? new int?(gameModel.Player1.Score) : null;
            }
        }

        /// <summary>
        /// True when the master just played is the last challenge in its tier, compared with ==. It
        /// is false if any of tower, master or tier is missing.
        /// </summary>
        public bool tierComplete
        {
            get
            {
                if (tower == null || master == null || tier == null)
                {
                    return false;
                }
                return master == tier.MasterChallenges.Last();
            }
        }

        /// <summary>
        /// Builds on tierComplete and adds the check that the tier is the tower's last.
        /// PostContinue uses it to move from the tier screen to the tower screen.
        /// </summary>
        public bool towerComplete
        {
            get
            {
                if (!tierComplete)
                {
                    return false;
                }
                return tier == tower.Tower.Tiers.Last();
            }
        }

        /// <summary>
        /// Resetting to None means a later SetData with this object closes the screen rather than
        /// showing it.
        /// </summary>
        public void ClearDisplayState()
        {
            state = DisplayState.None;
        }
    }
    #endregion

    #region Members
    /// <summary>
    /// The animator receives the Show/Idle, Show/Tier and Show/Tower triggers that switch between
    /// the result screens.
    /// </summary>
    [UnityEngine.SerializeField]
    public Animator animator;
    /// <summary>
    /// Starts at 1 until Refresh reads the player's level from AwardsManager.
    /// </summary>
    int _level = 1;
    [UnityEngine.SerializeField] public Sprite[] emoticons;
    /// <summary>
    /// The chests, chestBottomSprites and chestLidSprites arrays are indexed by ChestIndex. Each
    /// must hold an entry for every chest rank the tower can return.
    /// </summary>
    [UnityEngine.SerializeField] public Sprite[] chests;
    [UnityEngine.SerializeField] public Sprite[] chestBottomSprites;
    [UnityEngine.SerializeField] public Sprite[] chestLidSprites;

    Sprite _playerAvater;
    Sprite _playerFrame;
    Sprite _botAvatar;
    Sprite _botEmoticon;

    Sprite _playerLevelBadge;
    Color _badgeColor;
    /// <summary>
    /// The three master colours stay fully transparent until Refresh finds theme settings for the
    /// master.
    /// </summary>
    Color _masterStrokeColor = new Color(0, 0, 0, 0);
    Color _masterBottomColor = new Color(0, 0, 0, 0);
    Color _masterTopColor = new Color(0, 0, 0, 0);
    /// <summary>
    /// One-shot guard for PayAhead. OnEnable clears it, so the button acts at most once per time
    /// the screen is shown.
    /// </summary>
    bool _hasPressedPayAhead = false;
    Sprite _tierTexture;
    #endregion

    /// <summary>
    /// Only SetData assigns this. It stays set even when SetData returns early, so a later OnEnable
    /// can refresh from it.
    /// </summary>
    public DMSPrePostDto _data
    {
        get;
        private set;
    }

    private MasterChallengeModel _master
    {
        get
        {
            return _data != null ? _data.master : null;
        }
    }

    /// <summary>
    /// Counts whole days from the tower's start date to the end of the given reward cycle. The end
    /// is that cycle's ValidUntil, or the tower's EndDate when ValidUntil is null; both ends are
    /// converted to UTC first.
    /// </summary>
    int GetDaysInEachTier(int tier)
    {
        if (_data == null)
        {
            return -1;
        }
        try
        {
            DateTime now = NetworkService.ApproximateServerTime;
            now = _data.tower.Tower.DynamicChestRewards[tier].ValidUntil != null ? _data.tower.Tower.DynamicChestRewards[tier].ValidUntil.Value : _data.tower.Tower.EndDate.Value;
            var endTime = now.ToUniversalTime();
            DateTime startTime = _data.tower.Tower.StartDate.Value;
            TimeSpan result = endTime - startTime.ToUniversalTime();
            // TimeSpan.Days truncates, so a span of 14.5 days gives 14.
            return result.Days;
        }
        catch (Exception)
        {
            // A missing cycle index or date is caught here and yields -1. The DaysTier properties
            // turn -1 into an empty string.
            UnityEngine.Debug.Log("DMS 2.0 Not configured properly. Durations are wrong.");
        }
        return -1;
    }

    public override bool IsModal
    {
        get { return true; }
    }

    /// <summary>
    /// Proxies the state of the current data object. Reading with no data gives None, and a write
    /// with no data is dropped.
    /// </summary>
    DMSPrePostDto.DisplayState _state
    {
        get
        {
            return _data != null ? _data.state : DMSPrePostDto.DisplayState.None;
        }
        set
        {
            if (_data != null)
                _data.state = value;
        }
    }

    /// <summary>
    /// Registers this view model as a service and subscribes to domain events. Registration happens
    /// once here, not in OnEnable.
    /// </summary>
    protected void OnLoaded()
    {
        CommonServiceFactory.Register(this);

        DomainEvents.RegisterDomainEventHandler<HardwareBackEvent>(evt =>
        {
            // Hardware back only returns to the main menu while this view is on top and showing
            // the pre-game screen.
            if (this.IsActiveAndOnTopOfViewStack() && _state == DMSPrePostDto.DisplayState.Pre)
            {
                CommonServiceFactory.GetService<RootViewStack>().Pop(CommonServiceFactory.GetService<Views>().MainMenu);
            }
            else if ((_data != null) && (_data.state == DMSPrePostDto.DisplayState.StreakInfo))
            {
                EnableTowerViewInteractivity();
            }
        });

        DomainEvents.RegisterDomainEventHandler<AdsAvailabilityChangedEvent>(evt =>
        {
            // Ad availability feeds WatchVideo, so every binding is re-raised when it changes.
            this.RaiseAllPropertiesChanged();
        }
        );
    }

    /// <summary>
    /// Restarts the tower game only if the screen is still in the loss state when the fresh-start
    /// view ends.
    /// </summary>
    public void OnFreshStartViewFinished()
    {
        if (_data != null && _data.state == DMSPrePostDto.DisplayState.PostLoss)
        {
            DmsRestartGame();
        }
    }

    public override void SetData(object data)
    {
        // An object that is not a DMSPrePostDto becomes null through as. It is then stored as null
        // data and nothing is shown.
        SetData(data as DMSPrePostDto);
    }

    /// <summary>
    /// The data is stored before any early return. An inactive object skips the animation, and
    /// OnEnable refreshes it later instead.
    /// </summary>
    public void SetData(DMSPrePostDto data)
    {
        base.SetData(data);
        _data = data;
        if (data == null || data.master == null)
        {
            return;
        }
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        if (data.state == DMSPrePostDto.DisplayState.None)
        {
            Back();
            return;
        }
        // Resets the animator to the idle screen before Refresh republishes the bound values for
        // the new state.
        animator.SetTrigger("Show/Idle");
        Refresh();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        // Clears the pay-ahead guard so each new showing allows one pay-ahead press.
        _hasPressedPayAhead = false;
        Refresh();
        // The default frame is shown first. The equipped vanity frame then replaces it when the
        // coroutine and the sprite load complete.
        _playerFrame = CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
        StartCoroutine(CommonServiceFactory.GetService<VanityItemManager>().GetEquippedCommodityKeyFromDomain("VanityFrames", key =>
            CommonServiceFactory.GetService<VanityItemManager>().LoadVanityFrameSpriteFromCommodityKey(key, texture =>
            {
                _playerFrame = texture;
                RaisePropertyChanged("PlayerFrameTexture", PlayerFrameTexture);
            })
        ));
        // Paired with OnDisable, which raises the same event with IsActive false.
        DomainEvents.Raise(new ModalActiveEvent { IsActive = true });
    }

    private void OnDisable()
    {
        DomainEvents.Raise(new ModalActiveEvent { IsActive = false });
    }

    /// <summary>
    /// Does nothing while inactive or without data. Otherwise it republishes all bindings and
    /// starts the asynchronous loads of the tier header, bot avatar, bot emoticon and player
    /// avatar.
    /// </summary>
    public void Refresh()
    {
        if (!gameObject.activeInHierarchy || _data == null)
        {
            return;
        }
        if (_data.state == DMSPrePostDto.DisplayState.PostWinMaster)
        {
            var path = _data.tier.HeaderPathLarge;
            // The previous tier header is cleared first. The new sprite is stored only if the load
            // returns a non-null texture.
            _tierTexture = null;
            CommonServiceFactory.GetService<TextureManager>().GetSpriteAsync(path, (texture) =>
            {
                if (texture != null)
                {
                    _tierTexture = texture;
                    RaisePropertyChanged("TierTexture", TierTexture);
                }
            });
        }
        var textureManager = CommonServiceFactory.GetService<TextureManager>();
        // Bindings first receive false for LostWithStreak. The following RaiseAllPropertiesChanged
        // then republishes the computed value.
        RaisePropertyChanged("LostWithStreak", false);
        RaiseAllPropertiesChanged();
        if (_data.master != null)
        {
            textureManager.GetSpriteAsync(_data.master.Master.AvatarPathLarge, (tex) =>
            {
                _botAvatar = tex;
                RaisePropertyChanged("BotIconTexture", BotIconTexture);
            });
        }
        // Both tower and game are required here because masterPlayer reads the game's second
        // player. Until the emoticon loads, BotEmoticonTexture falls back to a loading spinner.
        if (_data.tower != null && _data.gameModel != null)
        {
            textureManager.GetSpriteAsync(_data.masterPlayer.EmojiImagePath, (tex) =>
            {
                _botEmoticon = tex;
                RaisePropertyChanged("BotEmoticonTexture", BotEmoticonTexture);
            });
        }
        if (_data.tower != null)
        {
            RaisePropertyChanged("HeaderTitle", HeaderTitle);
        }

        var user = CommonServiceFactory.GetService<UserService>().User;
        // Player avatar priority is: the temporary profile sprite, then the user's large picture
        // loaded asynchronously, then a default picture chosen by user id (-1 when there is no
        // user).
        if (DynamicImages.PlayerTempProfileSprite != null)
        {
            _playerAvater = DynamicImages.PlayerTempProfileSprite;

        }
        else if (user != null && user.UserPicture != null && user.UserPicture.Large != null)
        {
            textureManager.GetSpriteAsync(user.UserPicture.Large, true, tex =>
            {
                _playerAvater = tex;
            });
        }
        else
        {
            var id = user == null ? -1 : user.Id;
            _playerAvater = CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(id);
        }
        RaisePropertyChanged("PlayerTexture", PlayerTexture);
        // Colours are applied only when the whole master, theme chain exists. Otherwise the values
        // from an earlier refresh, or the transparent defaults, remain.
        if (_data.master != null && _data.master.Master != null && _data.master.Master.ThemeSettings != null)
        {
            SetMasterColors(_data.master.Master.ThemeSettings.BackgroundStrokeColor, _data.master.Master.ThemeSettings.BackgroundBottomColor, _data.master.Master.ThemeSettings.BackgroundTopColor);
        }
        RaisePropertyChanged("ProfileBackgroundGradient", ProfileBackgroundGradient);
        RaisePropertyChanged("DMSProfileStroke", DMSProfileStroke);
        // The level number, its badge sprite and the badge title colour are all read for the same
        // level so they stay consistent.
        var awardsManager = CommonServiceFactory.GetService<AwardsManager>();
        _level = awardsManager.Level;
        var statics = CommonServiceFactory.GetService<StaticImages>();
        _playerLevelBadge = statics.LevelBadgeImageSprite(_level);
        _badgeColor = statics.GetBadgeTitleColorForLevel(_level);
        RaisePropertyChanged("Level", Level);
        RaisePropertyChanged("PlayerLevelBadge", PlayerLevelBadge);
    }

    /// <summary>
    /// The fresh-start text is hidden on ties even when a resurrection option exists.
    /// </summary>
    public bool ShowFreshStartText
    {
        get
        {
            return !IsTie && FreshStartAvailable;
        }
    }

    public bool IsTie
    {
        get
        {
            // A tie is shown on the loss screen. This is true only when the game's status is Tie
            // and the state is PostLoss.
            return _data != null && _data.isTie && _state == DMSPrePostDto.DisplayState.PostLoss;
        }
    }

    /// <summary>
    /// The enum exposed as an int for binding; for example PostWinTier gives 3 and FreshStart gives
    /// -4.
    /// </summary>
    public int DisplayState
    {
        get
        {
            return (int)_state;
        }
    }

    public string BotName
    {
        get
        {
            return _master != null ? _master.Master.Name : "???";
        }
    }

    public string BotNameWon
    {
        get
        {
            // A tie has no winner, so the title is empty. Otherwise the localized "{0} Won" text
            // with the master's name is upper-cased.
            if (_data.isTie)
            {
                return string.Empty;
            }
            return string.Format(LocalizationManager.GetString("DMS2Won", "{0} Won", "Shown as a title in DMS2 when a bot with name {0} wins."),
                BotName).ToUpper();
        }
    }

    public string PlayerName
    {
        get
        {
            var user = CommonServiceFactory.GetService<UserService>().User;
            return user.Name;
        }
    }

    public string PlayerScore
    {
        get
        {
            string ret;
            // Shows "???" on the pre-game screen or when the game has no score yet.
            if (_data != null && _data.state != DMSPrePostDto.DisplayState.Pre && _data.playerScore.HasValue)
            {
                ret = _data.playerScore.ToString();
            }
            else
            {
                ret = "???";
            }
            return ret;
        }
    }

    /// <summary>
    /// Returns object because it gives the string "???" on the pre-game screen. Otherwise it gives
    /// the second player's ProjectedScore, or null without a game.
    /// </summary>
    public object BotScore
    {
        get
        {
            if (_state == DMSPrePostDto.DisplayState.Pre)
            {
                return "???";
            }
            return _data != null && _data.gameModel != null ? _data.gameModel.Player2.ProjectedScore : null;
        }
    }

    public bool VideoAvailable
    {
        get
        {
            return false;
        }
    }

    public int RewardCycle
    {
        get
        {
            return _data != null ? _data.tower.GetRewardCycle() : 0;
        }
    }

    public int StreakLength
    {
        get
        {
            return _data != null ? _data.streakLength : 0;
        }
    }

    public bool LostWithStreak
    {
        get
        {
            // True only on a non-tie loss with a positive streak. Since streakLength is 0 on a
            // loss without a fresh start, an entry streak of 2 with no resurrection option gives
            // false.
            return (StreakLength > 0) && !IsTie && ((_data != null) && (_state == DMSPrePostDto.DisplayState.PostLoss));
        }
    }

    public bool IsCompletedTier
    {
        get
        {
            return _state == DMSPrePostDto.DisplayState.PostWinTier;
        }
    }

    public bool PlayerWon
    {
        get
        {
            return _state == DMSPrePostDto.DisplayState.PostWinMaster || _state == DMSPrePostDto.DisplayState.PostWinTier || _state == DMSPrePostDto.DisplayState.PostWinTower;
        }
    }

    public bool ShowWinLossInfoPanel
    {
        get
        {
            // Pre, PostLoss and PostWinMaster share the info panel. The tier and tower screens use
            // their own layouts.
            return _state == DMSPrePostDto.DisplayState.Pre || _state == DMSPrePostDto.DisplayState.PostLoss || _state == DMSPrePostDto.DisplayState.PostWinMaster;
        }
    }

    public bool ShowPrePost
    {
        get
        {
            return _state == DMSPrePostDto.DisplayState.Pre || _state == DMSPrePostDto.DisplayState.PostLoss || _state == DMSPrePostDto.DisplayState.PostWinMaster;
        }
    }

    public Sprite BotIconTexture
    {
        get
        {
            return _botAvatar;
        }
    }

    public Sprite PlayerTexture
    {
        get
        {
            return _playerAvater;
        }
    }

    public Sprite PlayerFrameTexture
    {
        get
        {
            return _playerFrame;
        }
    }

    public int Level
    {
        get
        {
            return _level;
        }
    }

    public Color BadgeTitleColor
    {
        get
        {
            return _badgeColor;
        }
    }

    public Color[] ProfileBackgroundGradient
    {
        get
        {
            // The gradient is ordered top colour first, then bottom colour.
            return new[] {
                _masterTopColor,
                _masterBottomColor
            };
        }
    }

    public Color DMSProfileStroke
    {
        get
        {
            return _masterStrokeColor;
        }
    }

    public Sprite PlayerLevelBadge
    {
        get
        {
            return _playerLevelBadge;
        }
    }

    public Sprite BotEmoticonTexture
    {
        get
        {
            // Falls back to the loading spinner until the emoticon load started by Refresh
            // completes.
            return _botEmoticon ?? CommonServiceFactory.GetService<StaticImages>().LoadingSpinnerSprite;
        }
    }

    /// <summary>
    /// Reuses the header title sprite of the tower view. It is null when that view is not
    /// registered.
    /// </summary>
    public Sprite HeaderTitle
    {
        get
        {
            var view = CommonServiceFactory.GetService<Views>().DMSTowerView;
            if (view == null)
            {
                return null;
            }
            return view.HeaderTitle;

        }
    }

    public Sprite PrizeWonTexture
    {
        get
        {
            return null;
        }
    }

    public Sprite NextTierTexture
    {
        get
        {
            return null;
        }
    }

    public Sprite TowerTitleTexture
    {
        get
        {
            return null;
        }
    }

    /// <summary>
    /// Uses streakLength, so on a win screen the banner already shows the streak including this
    /// game.
    /// </summary>
    public string StreakPrizeBannerText
    {
        get
        {
            return string.Format(LocalizationManager.GetString("StreakAward", "{0} Streak Award", "Title saying {0} Streak Award"), _data != null ? _data.streakLength : 0);
        }
    }

    public string StreakText
    {
        get
        {
            return string.Format(LocalizationManager.GetString("Streak", "{0} Streak", "snippet saying saying {0} Streak"), _data != null ? _data.streakLength : 0);
        }
    }

    public string ZeroStreakText
    {
        get
        {
            // Uses the same localization key as StreakText with a fixed count of 0.
            return string.Format(LocalizationManager.GetString("Streak", "{0} Streak", "snippet saying saying {0} Streak"), 0);
        }
    }

    /// <summary>
    /// The tier's name is itself used as a localization key with itself as fallback, and the result
    /// is placed into the "{0} Tier" template. An untranslated tier named Gold gives "Gold Tier".
    /// </summary>
    public string TierName
    {
        get
        {
            if (_data == null || _data.tier == null)
            {
                return string.Empty;
            }
            var tierName = _data.tier.Name;
            var localizedTierName = LocalizationManager.GetString(tierName, tierName, "Name of the cleared tier");
            const string DEFAULT_TIER_TEXT = "{0} Tier";
            var unformattedTierText = LocalizationManager.GetString("TierName", DEFAULT_TIER_TEXT, "Name displayed when a tier is cleared.");
            return string.Format(unformattedTierText, localizedTierName);
        }
    }

    public string TierNamePrize
    {
        get
        {
            return string.Format(LocalizationManager.GetString("TierNamePrize", "{0} Prize:", "Prize for a tier"), TierName);
        }
    }

    /// <summary>
    /// Picks the reward text for the current screen. Pre and PostWinMaster use the master's
    /// rewards, and PostWinTier lists only non-vanity tier rewards, since vanity items are listed
    /// by VanityItemRewards.
    /// </summary>
    public string RewardText
    {
        get
        {
            if (_data.state == DMSPrePostDto.DisplayState.Pre)
            {
                return _data.master.Rewards.GetRewardString(null, -15);
            }
            if (_data.state == DMSPrePostDto.DisplayState.PostWinMaster)
            {
                return _data.master.Rewards.GetRewardString(null, -5);
            }
            if (_data.state == DMSPrePostDto.DisplayState.PostWinTier)
            {
                return _data.tier.TierRewards.NullSafeEnumerable().Where(reward => !StorefrontConstants.Credits.IsVanityItem(reward.CommodityKey)).GetRewardString(null, -5);
            }
            if (_data.state == DMSPrePostDto.DisplayState.PostWinTower)
            {
                // Uses the current reward cycle's streak reward at index streakLength minus 1,
                // clamped into the list. With 5 entries, a streak of 7 gives index 4 and a streak
                // of 0 gives index 0.
                if (_data.tower.HasDynamicRewards())
                {
                    var cycle = _data.tower.GetRewardCycle();
                    var listSize = _data.tower.Tower.DynamicChestRewards[cycle].StreakRewards.Count;
                    var thisRewardReward = _data.tower.Tower.DynamicChestRewards[cycle].StreakRewards[Mathf.Clamp(_data.streakLength - 1, 0, listSize - 1)];
                    return thisRewardReward.Rewards.ToArray().GetRewardString(null, -5);
                }
                else
                    return string.Empty;
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// The chest rank for the current StreakLength, or 0 without a tower. It selects the same index
    /// in chests, chestLidSprites and chestBottomSprites.
    /// </summary>
    int ChestIndex
    {
        get
        {
            return _data == null || _data.tower == null ? 0 : _data.tower.GetStreakChestRank(StreakLength);
        }
    }

    public bool ShowVanityItemTitle
    {
        get
        {
            // The vanity title shows on the tier screen only when the tier has vanity rewards and
            // no non-vanity prize box.
            return !TierPrizeBoxAvailable && VanityItemRewards.NullSafeCount() > 0 && _state == DMSPrePostDto.DisplayState.PostWinTier;
        }
    }

    public Sprite StreakPrizeBannerTexture
    {
        get
        {
            return chests[ChestIndex];
        }
    }

    public Sprite LostStreakPrizeBannerTexture
    {
        get
        {
            // The lost-streak banner always uses the first chest sprite, whatever the streak was.
            return chests[0];
        }
    }

    public Sprite ChestLid
    {
        get
        {
            return chestLidSprites[ChestIndex];
        }
    }

    public Sprite ChestBottom
    {
        get
        {
            return chestBottomSprites[ChestIndex];
        }
    }

    /// <summary>
    /// Fires the continue trigger and closes the screen, then starts the gameboard tutorial flow
    /// for this master by name.
    /// </summary>
    public void PreContinue()
    {
        RaiseTrigger("PreContinueButton");
        Back();
        if (_master != null)
        {
            NewUserExperienceManager.StartDMSGameboardNUX(_master.Master.Name);
        }
    }

    /// <summary>
    /// Advances the win screens in order. After a master win the seasons and inventory are
    /// refreshed. A completed tier moves to PostWinTier, a completed tower then moves to
    /// PostWinTower, and any other case returns to the tower view.
    /// </summary>
    public void PostContinue()
    {
        if (_state == DMSPrePostDto.DisplayState.PostWinMaster)
        {
			var seasonManager = CommonServiceFactory.GetService<DMSSeasonManager>();
			seasonManager.UpdateSeasons(true);
            NetworkService.QueueNetworkRequest(CommonServiceFactory.GetService<InventoryService>().UpdateInventory(response =>
            {
                CommonServiceFactory.GetService<VanityItemManager>().UpdateVanityItems();
            }, NetworkRequestPriority.Immediate));
        }
        if (_state == DMSPrePostDto.DisplayState.PostWinMaster && _data.tierComplete)
        {
            // The state changes before the recursive call below. On re-entry the PostWinMaster
            // branches are skipped, so the flow goes to the tower screen or back to the tower
            // view.
            _state = DMSPrePostDto.DisplayState.PostWinTier;
            RaiseAllPropertiesChanged();
            if (_data.tier.TierRewards.NullSafeCount() > 0)
            {
                animator.SetTrigger("Show/Tier");
            }
            else
            {
                PostContinue(); // There is no reward for this tier. Let's show the next screen.
            }
        }
        else if (_state == DMSPrePostDto.DisplayState.PostWinTier && _data.towerComplete)
        {
            _state = DMSPrePostDto.DisplayState.PostWinTower;
            RaiseAllPropertiesChanged();
            animator.SetTrigger("Show/Tower");
        }
        else
        {
            DMSTowerViewModel dmsTower = CommonServiceFactory.GetService<Views>().DMSTowerView;
            // Leaving the tower-complete screen rebuilds the tower view before it is brought back
            // to the top.
            if (_state == DMSPrePostDto.DisplayState.PostWinTower)
            {
                dmsTower.RebuildTower();
            }

            CommonServiceFactory.GetService<RootViewStack>().Pop(dmsTower);
            // The animator returns to idle so the next showing starts from the base screen.
            animator.SetTrigger("Show/Idle");
        }
    }

    /// <summary>
    /// Pops whatever is on top of the root stack. When leaving the streak info screen, it also
    /// clears the tower view's loading flag.
    /// </summary>
    public void Back()
    {
        if ((_data != null) && (_data.state == DMSPrePostDto.DisplayState.StreakInfo))
        {
            EnableTowerViewInteractivity();
        }
        CommonServiceFactory.GetService<RootViewStack>().Pop(null);
    }

    void EnableTowerViewInteractivity()
    {
        DMSTowerViewModel dmsTower = CommonServiceFactory.GetService<Views>().DMSTowerView;
        dmsTower.IsLoading = false;
    }

    public Sprite TierTexture
    {
        get
        {
            return _tierTexture;
        }
    }

    /// <summary>
    /// Re-evaluated when AdsAvailabilityChangedEvent makes OnLoaded raise all properties.
    /// </summary>
    public bool WatchVideo
    {
        get
        {
            return CommonServiceFactory.GetService<AdsManager>().IsIncentivizedAdAvailable(IncentivizedVideoContext.DmsResurrection);
        }
    }

    public void RequestDmsFreshStart()
    {
        RequestDmsFreshStartHelper(TowersManager.ResurrectionCostType.Paid);
    }

    /// <summary>
    /// Hands this screen's tower to the tower view service, refreshes it and issues the fresh start
    /// there.
    /// </summary>
    public void DmsRestartGame()
    {
        DMSTowerViewModel dmsTower = CommonServiceFactory.GetService<DMSTowerViewModel>();
        dmsTower.Tower = _data.tower;
        dmsTower.Refresh();
        dmsTower.IssueFreshStart();
    }

    /// <summary>
    /// For a paid fresh start with a cost key and a positive cost, the inventory balance is checked
    /// against the cost. In every other case both values stay 0, so the check below passes.
    /// </summary>
    void RequestDmsFreshStartHelper(TowersManager.ResurrectionCostType costType)
    {
        int inventoryBalance = 0;
        int resurrectionCost = 0;
        if (costType == TowersManager.ResurrectionCostType.Paid && _data.tower.Status.ResurrectionOption.CostKey != null && _data.tower.Status.ResurrectionOption.Cost > 0)
        {
            inventoryBalance = CommonServiceFactory.GetService<InventoryService>().Inventory.GetQuantity(_data.tower.Status.ResurrectionOption.CostKey);
            resurrectionCost = _data.tower.Status.ResurrectionOption.Cost;
        }

        // With a cost of 5 and a balance of 2, the insufficient-inventory view is shown for the
        // missing 3, with BonusRollStore passed as its last argument.
        if (costType == TowersManager.ResurrectionCostType.Paid && inventoryBalance < resurrectionCost)
        {
            InsufficientInventoryViewModel.Show(
                resurrectionCost - inventoryBalance,
                _data.tower.Status.ResurrectionOption.CostKey,
                LocalizationManager.GetString("InsufficientDMSFreshStartInventoryAction"),
                "BonusRollStore"
                );
        }
        else
        {
            var tower = _data.tower;
            // The popup and the fullscreen transition are released in the callback on every
            // outcome, before the result is examined.
            var popup = new IndeterminateOperationPopup(LocalizationManager.GetString("FreshStartRequestedPopup", "Refreshing your game...", "Displayed in DMS2 when a fresh start is being applied."));
            DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.In));

            CommonServiceFactory.GetService<TowersManager>().RequestResurrectDMSGame(tower, costType, success =>
            {
                DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.Out));
                popup.ReleaseReservation();
                // A null result ends silently without an alert. True plays the FreshStart trigger,
                // and false shows the error alert.
                if (!success.HasValue)
                {
                    return;
                }
                if (success.Value == true)
                {
                    RaiseTrigger("FreshStart");
                }
                else
                {
                    DomainEvents.Raise(new AlertEvent
                    {
                        Title = LocalizationManager.GetString("FreshStartDMSErrorTitle", "Sorry!", "The title of a popup message that's shown when the user encounters a server error while trying to resurrect a dms"),
                        Message = LocalizationManager.GetString("FreshStartDMSErrorMessage", "There was an error while trying to restart your tower. Please try again soon.", "The popup message that's shown when the user encounters a server error while trying to resurrect a dms")
                    });
                }
            });
        }
    }

    /// <summary>
    /// Requests a tower reset using the same transition and popup pattern. On success it continues
    /// the flow through PostContinue; on failure it shows an alert.
    /// </summary>
    public void ResetDmsGame()
    {
        var tower = _data.tower;
        var popup = new IndeterminateOperationPopup();
        DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.In));
        CommonServiceFactory.GetService<TowersManager>().RequestResetDMSGame(tower, false, success =>
        {
            DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.Out));
            popup.ReleaseReservation();
            if (success)
            {
                PostContinue();
            }
            else
            {
                DomainEvents.Raise(new AlertEvent
                {
                    Title = LocalizationManager.GetString("ResetDMSErrorTitle", "Sorry!", "The title of a popup message that's shown when the user encounters a server error while trying to reset a dms"),
                    Message = LocalizationManager.GetString("ResetDMSErrorMessage", "There was an error while trying to rewind your tower. Please try again soon.", "The title of a popup message that's shown when the user encounters a server error while trying to reset a dms")
                });
            }
        });
    }

    public void RequestWatchVideo()
    {
        // The fresh start is requested, free of cost through the ad cost type, only when the ad
        // reports that it rewarded.
        CommonServiceFactory.GetService<AdsManager>().ShowIncentivizedAd(IncentivizedVideoContext.DmsResurrection, (rewarded) =>
        {
            if (rewarded)
            {
                RequestDmsFreshStartHelper(TowersManager.ResurrectionCostType.AdsVideoFree);
            }
        });
    }

    public string FreshStartCost
    {
        get
        {
            // Without a paid resurrection option, meaning no option, no cost key or a cost of 0 or
            // less, the plain localized label is shown.
            if (_data == null || _data.tower == null || _data.tower.Status.ResurrectionOption == null || _data.tower.Status.ResurrectionOption.CostKey == null || _data.tower.Status.ResurrectionOption.Cost <= 0)
            {
                return LocalizationManager.GetString("LabelFreshStart");
            }

            var costSprite = _data.tower.Status.ResurrectionOption.CostKey.GetSprite();
            // Passes the localized label, the numeric cost and the cost key's sprite string to
            // LeanFormat.
            return "~ ~ ~".LeanFormat(new object[]
        {
                    LocalizationManager.GetString("LabelFreshStartv2", "Fresh Start: ",
                                            "Shown on buttons that can be tapped to request a fresh start in DMS games, at a cost"),
                    _data.tower.Status.ResurrectionOption.Cost,
                    costSprite
            });
        }
    }

    public bool FreshStartAvailable
    {
        get
        {
            return _data == null ? false : _data.freshStartAvailable;
        }
    }

    /// <summary>
    /// Only the tier-complete screen lists vanity rewards, as the commodity keys of tier rewards
    /// that are vanity items. The query is lazy and is re-evaluated on each enumeration.
    /// </summary>
    public IEnumerable<string> VanityItemRewards
    {
        get
        {
            if (_data == null)
            {
                return Enumerable.Empty<string>();
            }

            if (_data.state == DMSPrePostDto.DisplayState.Pre)
            {
                return Enumerable.Empty<string>();
            }
            if (_data.state == DMSPrePostDto.DisplayState.PostWinMaster)
            {
                return Enumerable.Empty<string>();
            }
            if (_data.state == DMSPrePostDto.DisplayState.PostWinTier)
            {
                return _data.tier.TierRewards.NullSafeEnumerable().Where(reward => StorefrontConstants.Credits.IsVanityItem(reward.CommodityKey)).Select(reward => reward.CommodityKey);
            }
            return Enumerable.Empty<string>();
        }
    }

    public bool VanityItemRewardsAvailable
    {
        get
        {
            return VanityItemRewards.Any();
        }
    }

    public bool TierPrizeBoxAvailable
    {
        get
        {
            // True on the tier screen when at least one tier reward is not a vanity item, the same
            // filter RewardText uses.
            return _data != null && _state == DMSPrePostDto.DisplayState.PostWinTier && _data.tier.TierRewards.NullSafeEnumerable().Where(reward => !StorefrontConstants.Credits.IsVanityItem(reward.CommodityKey)).Any();
        }
    }

    public bool TierPrizeBoxAndVanityItemsAvailable
    {
        get
        {
            return TierPrizeBoxAvailable && VanityItemRewardsAvailable;
        }
    }

    /// <summary>
    /// Looks up the commodity key at the given position in the tower's reward list for the current
    /// StreakLength. It is null with no data, no dynamic rewards, no list, or an index past the
    /// list's end.
    /// </summary>
    string GetCommodityKeyForDynamicReward(int index)
    {
        if (_data == null || !_data.tower.HasDynamicRewards())
        {
            return null;
        }
        var list = _data.tower.GetRewardModelForStreak(StreakLength);
        if (list == null || index >= list.Count)
        {
            return null;
        }
        return list[index].CommodityKey;
    }

    string GetRewardSpriteStringForDynamicReward(int index)
    {
        var commodityKey = GetCommodityKeyForDynamicReward(index);
        if (string.IsNullOrEmpty(commodityKey))
        {
            return string.Empty;
        }
        return commodityKey.GetSprite();
    }

    /// <summary>
    /// Returns the quantity of the reward index's commodity within reward cycle tier. It uses the
    /// streak reward whose StreakCount equals StreakLength exactly.
    /// </summary>
    string GetStreakReward(int rewardIndex, int tier)
    {
        var rewardCommodityKey = GetCommodityKeyForDynamicReward(rewardIndex);
        if (string.IsNullOrEmpty(rewardCommodityKey))
        {
            return string.Empty;
        }
        try
        {
            var valueForCommodity = _data.tower.Tower.DynamicChestRewards[tier].StreakRewards
                .Where(reward => reward.StreakCount == StreakLength).First().Rewards
                .Where(rm => rm.CommodityKey == rewardCommodityKey).First().Quantity;

            return valueForCommodity.ToString();
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// DynamicRewardKey0 to 2 give the sprite strings for the first three rewards of the current
    /// streak. Each is empty when that position has no reward.
    /// </summary>
    public string DynamicRewardKey0
    {
        get
        {
            return GetRewardSpriteStringForDynamicReward(0);
        }
    }

    public string DynamicRewardKey1
    {
        get
        {
            return GetRewardSpriteStringForDynamicReward(1);
        }
    }

    public string DynamicRewardKey2
    {
        get
        {
            return GetRewardSpriteStringForDynamicReward(2);
        }
    }

    /// <summary>
    /// The nine IndexNRewardM properties form a grid: N is the reward position in the streak's list
    /// and M is the reward cycle. For example, Index1Reward2 is the second reward's quantity in
    /// cycle 2.
    /// </summary>
    public string Index0Reward0
    {
        get
        {
            return GetStreakReward(0, 0);
        }
    }

    public string Index0Reward1
    {
        get
        {
            return GetStreakReward(0, 1);
        }
    }

    public string Index0Reward2
    {
        get
        {
            return GetStreakReward(0, 2);
        }
    }

    public string Index1Reward0
    {
        get
        {
            return GetStreakReward(1, 0);
        }
    }

    public string Index1Reward1
    {
        get
        {
            return GetStreakReward(1, 1);
        }
    }

    public string Index1Reward2
    {
        get
        {
            return GetStreakReward(1, 2);
        }
    }

    public string Index2Reward0
    {
        get
        {
            return GetStreakReward(2, 0);
        }
    }

    public string Index2Reward1
    {
        get
        {
            return GetStreakReward(2, 1);
        }
    }

    public string Index2Reward2
    {
        get
        {
            return GetStreakReward(2, 2);
        }
    }

    /// <summary>
    /// DaysTier0 to 2 format each cycle's day count with the localized "{0}D" text. They are empty
    /// when GetDaysInEachTier returns -1.
    /// </summary>
    public string DaysTier0
    {
        get
        {
            int days = GetDaysInEachTier(0);

            if (days == -1)
            {
                return string.Empty;
            }

            return string.Format(LocalizationManager.GetString("DayPostfix", "{0}D", "snippet displaying some amount of days. Ex: 34D, 1D, 3D"), days);
        }
    }

    public string DaysTier1
    {
        get
        {
            int days = GetDaysInEachTier(1);

            if (days == -1)
            {
                return string.Empty;
            }

            return string.Format(LocalizationManager.GetString("DayPostfix", "{0}D", "snippet displaying some amount of days. Ex: 34D, 1D, 3D"), days);
        }
    }

    public string DaysTier2
    {
        get
        {
            int days = GetDaysInEachTier(2);

            if (days == -1)
            {
                return string.Empty;
            }

            return string.Format(LocalizationManager.GetString("DayPostfix", "{0}D", "snippet displaying some amount of days. Ex: 34D, 1D, 3D"), days);
        }
    }

    public string PayAheadText
    {
        get
        {
            if (_data != null && _data.tower != null)
            {
                // Only a status with a pay-ahead cost produces text. The cost number is followed
                // directly by the cost key's sprite string inside the localized template.
                if (_data.tower.Status.PayAheadCost.HasValue)
                {
                    var baseText = LocalizationManager.GetString("PayAheadDmsSnippet", "Use {0} to play now?", "the snippet that plays in the skip wait time section of dms. {0} is the cost.");
                    return string.Format(baseText, _data.tower.Status.PayAheadCost.Value.ToString() + _data.tower.Status.PayAheadCostKey.GetSprite());
                }
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Runs once per showing: the guard is set, this screen is closed, and the tower view then
    /// performs the pay-ahead.
    /// </summary>
    public void PayAhead()
    {
        if (!_hasPressedPayAhead)
        {
            _hasPressedPayAhead = true;
            Back();
            CommonServiceFactory.GetService<Views>().DMSTowerView.DMSPayAhead();
        }
    }

    public bool ShowStreakLostChest
    {
        get
        {
            // The lost-streak chest shows on every loss screen, ties included.
            return _data != null && _state == DMSPrePostDto.DisplayState.PostLoss;
        }
    }

    /// <summary>
    /// Parses the three HTML colour strings into the stroke, bottom and top fields, in the order
    /// Refresh passes them from the master's theme settings.
    /// </summary>
    void SetMasterColors(string s1, string s2, string s3)
    {
        ColorUtility.TryParseHtmlString(s1, out _masterStrokeColor);
        ColorUtility.TryParseHtmlString(s2, out _masterBottomColor);
        ColorUtility.TryParseHtmlString(s3, out _masterTopColor);
    }
}
