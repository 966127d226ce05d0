/*
 * Backs a wagering confirmation dialog that has four modes: game start, rematch, challenge
 * received and challenge declined. Each static Show method takes the instance stored in
 * Views.PVPWageringDialogViewModel and sets its mode. It then stores the accept and decline
 * callbacks, refreshes tier and opponent data from PVPWageringManager, and pushes the dialog onto
 * RootViewStack as an isolated view. The tier picked in UpdateTier drives the tier sprites and
 * colors, with the sprite getters falling back to bronze. Opponent images start as defaults and
 * are replaced by asynchronous loads, and OnOK or OnCancel pop the dialog before running the
 * matching callback.
 */
using Dice.Client;
using Dice.Client.Modules.Localization;
using RentaFen;
using System;
using System.Collections.Generic;
using UnityEngine;
using TorneVik.Common;
using TorneVik.Dice.Common;

public class PVPWageringDialogViewModel : ViewModel
{
    #region Private Fields

    /// <summary>
    /// Returned by CommodityIcon for every tier.
    /// </summary>
    [SerializeField]
    private Sprite _commodityIcon;

    /// <summary>
    /// The banner, stroke, commodity, button and reward-icon sprites each come in four tier
    /// variants, picked by _tier in the matching getter; each group's bronze sprite also covers
    /// Default and any unlisted tier.
    /// </summary>
    [SerializeField]
    private Sprite _bannerBronze;

    [SerializeField]
    private Sprite _bannerSilver;

    [SerializeField]
    private Sprite _bannerGold;

    [SerializeField]
    private Sprite _bannerPlatinum;

    [SerializeField]
    private Sprite _strokeBronze;

    [SerializeField]
    private Sprite _strokeSilver;

    [SerializeField]
    private Sprite _strokeGold;

    [SerializeField]
    private Sprite _strokePlatinum;

    [SerializeField]
    private Sprite _commodityBronze;

    [SerializeField]
    private Sprite _commoditySilver;

    [SerializeField]
    private Sprite _commodityGold;

    [SerializeField]
    private Sprite _commodityPlatinum;

    [SerializeField]
    private Sprite _buttonBronze;

    [SerializeField]
    private Sprite _buttonSilver;

    [SerializeField]
    private Sprite _buttonGold;

    [SerializeField]
    private Sprite _buttonPlatinum;

    [SerializeField]
    private Sprite _rewardIconBronze;

    [SerializeField]
    private Sprite _rewardIconSilver;

    [SerializeField]
    private Sprite _rewardIconGold;

    [SerializeField]
    private Sprite _rewardIconPlatinum;

    /// <summary>
    /// Source of TierColor and SubmitButtonColor; when it is unassigned, both colors stay white.
    /// </summary>
    [SerializeField]
    private ColorDatabase _colorDatabase;

    private PVPWageringManager _pvpWageringManager;

    /// <summary>
    /// Copied from the manager's SelectedOpponent in UpdateOpponent. When it is null, the level
    /// text is blank, the badge is the level-1 badge, and the game-start and challenge-received
    /// texts are empty.
    /// </summary>
    private PvPWageringBuddy _opponentInfo;

    /// <summary>
    /// Written only by UpdateTier, so the tier getters reflect the manager's selection as of the
    /// last Refresh, not live.
    /// </summary>
    private PVPWageringTier.TierType _tier;

    private Sprite _opponentPicture;

    private Sprite _opponentVanityFrame;

    private Color _tierColor;

    private Color _submitButtonColor;

    /// <summary>
    /// Dialog mode flags; each property setter clears all four through ResetBoolStates before
    /// setting its own, so after a setter runs at most one is true.
    /// </summary>
    private bool _gameStart;

    private bool _confirmRematch;

    private bool _acceptChallenge;

    private bool _challengeDeclined;

    /// <summary>
    /// Keys into _colorDatabase for TierColor, where Default reuses the bronze key; UpdateTier
    /// reads with the indexer, so every tier value it can set needs an entry here.
    /// </summary>
    private Dictionary<PVPWageringTier.TierType, string> _colorKeys = new Dictionary<PVPWageringTier.TierType, string>
    {
        { PVPWageringTier.TierType.Bronze, "WBThemeColorBronzeTier" },
        { PVPWageringTier.TierType.Silver, "WBThemeColorSilverTier" },
        { PVPWageringTier.TierType.Gold, "WBThemeColorGoldTier" },
        { PVPWageringTier.TierType.Platinum, "WBThemeColorPlatinumTier" },
        { PVPWageringTier.TierType.Default, "WBThemeColorBronzeTier" }
    };

    /// <summary>
    /// Keys for the submit button label color, laid out the same way as _colorKeys.
    /// </summary>
    private Dictionary<PVPWageringTier.TierType, string> _submitLabelColorKeys = new Dictionary<PVPWageringTier.TierType, string>
    {
        { PVPWageringTier.TierType.Bronze, "WBThemeColorWageringSubmitBronzeTier" },
        { PVPWageringTier.TierType.Silver, "WBThemeColorWageringSubmitSilverTier" },
        { PVPWageringTier.TierType.Gold, "WBThemeColorWageringSubmitGoldTier" },
        { PVPWageringTier.TierType.Platinum, "WBThemeColorWageringSubmitPlatinumTier" },
        { PVPWageringTier.TierType.Default, "WBThemeColorWageringSubmitBronzeTier" }
    };

    #endregion Private Fields

    #region Public Properties

    public Sprite OpponentPicture
    {
        get
        {
            return _opponentPicture;
        }
    }

    public Sprite OpponentVanityFrame
    {
        get
        {
            return _opponentVanityFrame;
        }
    }

    /// <summary>
    /// The badge is chosen by the opponent's PvPWageringGamesPlayed count, for example 12 games
    /// gives LevelBadgeImageSprite(12); with no opponent, the level-1 badge is shown.
    /// </summary>
    public Sprite OpponentLevelImage
    {
        get
        {
            if (_opponentInfo != null)
            {
                return CommonServiceFactory.GetService<StaticImages>().LevelBadgeImageSprite(_opponentInfo.PvPWageringGamesPlayed);
            }
            return CommonServiceFactory.GetService<StaticImages>().LevelBadgeImageSprite(1);
        }
    }

    /// <summary>
    /// The level text is the opponent's games-played count, matching the badge above.
    /// </summary>
    public string OpponentLevel
    {
        get
        {
            if (_opponentInfo != null)
            {
                return _opponentInfo.PvPWageringGamesPlayed.ToString();
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Read live from _tier, but UpdateTier raises the change notification, so bindings update only
    /// after a Refresh.
    /// </summary>
    public Sprite TierBanner
    {
        get
        {
            switch (_tier)
            {
                case PVPWageringTier.TierType.Bronze:
                    return _bannerBronze;

                case PVPWageringTier.TierType.Silver:
                    return _bannerSilver;

                case PVPWageringTier.TierType.Gold:
                    return _bannerGold;

                case PVPWageringTier.TierType.Platinum:
                    return _bannerPlatinum;

                default:
                    return _bannerBronze;
            }
        }
    }

    public Sprite TierStroke
    {
        get
        {
            switch (_tier)
            {
                case PVPWageringTier.TierType.Bronze:
                    return _strokeBronze;

                case PVPWageringTier.TierType.Silver:
                    return _strokeSilver;

                case PVPWageringTier.TierType.Gold:
                    return _strokeGold;

                case PVPWageringTier.TierType.Platinum:
                    return _strokePlatinum;

                default:
                    return _strokeBronze;
            }
        }
    }

    public Sprite CommodityBg
    {
        get
        {
            switch (_tier)
            {
                case PVPWageringTier.TierType.Bronze:
                    return _commodityBronze;

                case PVPWageringTier.TierType.Silver:
                    return _commoditySilver;

                case PVPWageringTier.TierType.Gold:
                    return _commodityGold;

                case PVPWageringTier.TierType.Platinum:
                    return _commodityPlatinum;

                default:
                    return _commodityBronze;
            }
        }
    }

    public Sprite SubmitButtonBackground
    {
        get
        {
            switch (_tier)
            {
                case PVPWageringTier.TierType.Bronze:
                    return _buttonBronze;

                case PVPWageringTier.TierType.Silver:
                    return _buttonSilver;

                case PVPWageringTier.TierType.Gold:
                    return _buttonGold;

                case PVPWageringTier.TierType.Platinum:
                    return _buttonPlatinum;

                default:
                    return _buttonBronze;
            }
        }
    }

    /// <summary>
    /// Cached by UpdateTier rather than looked up per read, so it only changes when Refresh runs.
    /// </summary>
    public Color TierColor
    {
        get
        {
            return _tierColor;
        }
    }

    public Color SubmitButtonColor
    {
        get
        {
            return _submitButtonColor;
        }
    }

    public Sprite CommodityIcon
    {
        get
        {
            return _commodityIcon;
        }
    }

    public Sprite RewardIcon
    {
        get
        {
            switch (_tier)
            {
                case PVPWageringTier.TierType.Bronze:
                    return _rewardIconBronze;

                case PVPWageringTier.TierType.Silver:
                    return _rewardIconSilver;

                case PVPWageringTier.TierType.Gold:
                    return _rewardIconGold;

                case PVPWageringTier.TierType.Platinum:
                    return _rewardIconPlatinum;

                default:
                    return _rewardIconBronze;
            }
        }
    }

    /// <summary>
    /// This and the next three reward and wager strings read the manager's selected tier at call
    /// time, and show "0" when either the manager or the selected tier is missing.
    /// </summary>
    public string DiamondReward
    {
        get
        {
            if (_pvpWageringManager != null && _pvpWageringManager.SelectedTier != null)
            {
                return _pvpWageringManager.SelectedTier.DiamondReward.ToString();
            }
            return "0";
        }
    }

    public string StarsReward
    {
        get
        {
            if (_pvpWageringManager != null && _pvpWageringManager.SelectedTier != null)
            {
                return _pvpWageringManager.SelectedTier.StarsReward.ToString();
            }
            return "0";
        }
    }

    public string BonusRollReward
    {
        get
        {
            if (_pvpWageringManager != null && _pvpWageringManager.SelectedTier != null)
            {
                return _pvpWageringManager.SelectedTier.BonusRollReward.ToString();
            }
            return "0";
        }
    }

    public string WagerAmount
    {
        get
        {
            if (_pvpWageringManager != null && _pvpWageringManager.SelectedTier != null)
            {
                return _pvpWageringManager.SelectedTier.Wager.ToString();
            }
            return "0";
        }
    }

    /// <summary>
    /// The wager commodity label is fixed to bonus rolls regardless of tier.
    /// </summary>
    public string WagerCommodity
    {
        get
        {
            return LocalizationManager.GetString("MultipleBonusRolls", "Bonus Rolls", "Label for bonus rolls as a wager commodity");
        }
    }

    /// <summary>
    /// Only rematch mode changes this heading; every other mode shows the winner-rewards label.
    /// </summary>
    public string RewardLabel
    {
        get
        {
            if (_confirmRematch)
            {
                return LocalizationManager.GetString("WageringRematchConfirmation", "Rematch this game?", "Label for a rematch in a High Roller game confirmation dialog.");
            }
            return LocalizationManager.GetString("WinnerRewardLabel", "Winner Gets", "Label for winner rewards in a new High Roller game confirmation dialog.");
        }
    }

    public string ConfirmButtonText
    {
        get
        {
            return LocalizationManager.GetString("Accept", "Accept", "Used on confirm dialogs to accept.");
        }
    }

    public string DeclineButtonText
    {
        get
        {
            return LocalizationManager.GetString("Decline", "Decline", "Used on confirm dialogs to decline.");
        }
    }

    /// <summary>
    /// Modes are checked in this order: game start, declined, then challenge received. For a
    /// received challenge, LeanFormat gets the opponent name and the tier name localized under
    /// "Tier_" plus the tier, such as "Tier_Gold". Rematch mode, no mode, or a missing opponent in
    /// the name-based modes all give an empty string.
    /// </summary>
    public string ChallengeDetails
    {
        get
        {
            if (_gameStart && _opponentInfo != null)
            {
                return LocalizationManager.GetString("WageringChallengeConfirmation", "Do you want to start a Game with ~?.", "Confirmation text for a new High Roller game.").LeanFormat(_opponentInfo.DisplayName);
            }
            if (_challengeDeclined)
            {
                return LocalizationManager.GetString("LuckyMatchConfirmation", "We will find an opponent for you.", "Text for confirmation dialog from a declined wagering game.");
            }
            if (_acceptChallenge && _opponentInfo != null)
            {
                return LocalizationManager.GetString("WageringChallengeReceived", "~ wants to challenge you to a ~ Wagering Game!", "Confirmation text when challenged to a new High Roller game.").LeanFormat(_opponentInfo.DisplayName, LocalizationManager.GetString("Tier_" + _tier.ToString(), "Tier_Bronze"));
            }
            return string.Empty;
        }
    }

    public bool GameStart
    {
        get
        {
            return _gameStart;
        }

        // ResetBoolStates raises notifications for all four flags before the new value is stored,
        // so the true value reaches bindings only through the later RaiseAllPropertiesChanged in
        // the Show methods.
        private set
        {
            ResetBoolStates();
            _gameStart = value;
        }
    }

    public bool ConfirmRematch
    {
        get
        {
            return _confirmRematch;
        }

        private set
        {
            ResetBoolStates();
            _confirmRematch = value;
        }
    }

    public bool AcceptChallenge
    {
        get
        {
            return _acceptChallenge;
        }

        private set
        {
            ResetBoolStates();
            _acceptChallenge = value;
        }
    }

    public bool ChallengeDeclined
    {
        get
        {
            return _challengeDeclined;
        }

        private set
        {
            ResetBoolStates();
            _challengeDeclined = value;
        }
    }

    #endregion Public Properties

    #region Callbacks

    /// <summary>
    /// Set by every Show method; OnOK and OnCancel run them after popping the dialog, while OnClose
    /// runs neither.
    /// </summary>
    public Action OnOkCallback { get; set; }

    public Action OnCancelCallback { get; set; }

    #endregion Callbacks

    #region Public Constructors

    public PVPWageringDialogViewModel()
    {
    }

    #endregion Public Constructors

    #region Unity Event Functions

    /// <summary>
    /// The manager is resolved once here. If it is null, the tier stays bronze, the reward strings
    /// show "0", and the opponent is never set.
    /// </summary>
    protected void Awake()
    {
        _pvpWageringManager = CommonServiceFactory.GetService<PVPWageringManager>();

        Refresh();
    }
    #endregion Unity Event Functions

    #region Public Methods

    /// <summary>
    /// Publishes this instance in the Views slot that every Show method reads; while that slot is
    /// null, the Show methods return without showing anything.
    /// </summary>
    private void OnLoaded()
    {
        CommonServiceFactory.Register(this);
        CommonServiceFactory.GetService<Views>().PVPWageringDialogViewModel = this;
    }

    /// <summary>
    /// Clears every mode and notifies bindings of each flag, so a dialog reused for a different
    /// mode shows no leftover mode.
    /// </summary>
    protected void ResetBoolStates()
    {
        _gameStart = false;
        _confirmRematch = false;
        _acceptChallenge = false;
        _challengeDeclined = false;
        RaisePropertyChanged("GameStart", GameStart);
        RaisePropertyChanged("ConfirmRematch", ConfirmRematch);
        RaisePropertyChanged("AcceptChallenge", AcceptChallenge);
        RaisePropertyChanged("ChallengeDeclined", ChallengeDeclined);
    }

    /// <summary>
    /// UpdateOpponent must run before UpdateOpponentAvatar, because the avatar step reads the
    /// _opponentInfo it sets.
    /// </summary>
    protected void Refresh()
    {
        UpdateTier();
        UpdateOpponent();
        UpdateOpponentAvatar();
    }

    /// <summary>
    /// For example, a selected Gold tier looks up "WBThemeColorGoldTier" and
    /// "WBThemeColorWageringSubmitGoldTier"; if an entry is missing, that color stays white.
    /// </summary>
    private void UpdateTier()
    {
        if (_pvpWageringManager != null && _pvpWageringManager.SelectedTier != null)
        {
            _tier = _pvpWageringManager.SelectedTier.Tier;
        }
        else
        {
            _tier = PVPWageringTier.TierType.Bronze;
        }

        // Reset to white on every refresh so a color from an earlier tier does not survive a
        // missing database or entry.
        _tierColor = Color.white;
        _submitButtonColor = Color.white;

        if (_colorDatabase != null)
        {
            ColorDatabaseEntry entry = _colorDatabase.GetEntry(_colorKeys[_tier]);
            ColorDatabaseEntry submitEntry = _colorDatabase.GetEntry(_submitLabelColorKeys[_tier]);

            if (entry != null)
            {
                _tierColor = entry.colorValue;
            }

            if (submitEntry != null)
            {
                _submitButtonColor = submitEntry.colorValue;
            }
        }
        // Every tier-driven property is announced here, because the sprite getters depend on the
        // _tier value just written.
        RaisePropertyChanged("TierColor", TierColor);
        RaisePropertyChanged("SubmitButtonColor", SubmitButtonColor);
        RaisePropertyChanged("TierBanner", TierBanner);
        RaisePropertyChanged("TierStroke", TierStroke);
        RaisePropertyChanged("CommodityBg", CommodityBg);
        RaisePropertyChanged("SubmitButtonBackground", SubmitButtonBackground);
        RaisePropertyChanged("RewardIcon", RewardIcon);
    }

    private void UpdateOpponent()
    {
        // With no manager the previous opponent is kept, since the field is only assigned here.
        if (_pvpWageringManager != null)
        {
            _opponentInfo = _pvpWageringManager.SelectedOpponent;
        }
    }

    private void UpdateOpponentAvatar()
    {
        // Defaults go in first so a previous opponent's images are replaced even if the
        // asynchronous loads below never complete.
        StaticImages images = CommonServiceFactory.GetService<StaticImages>();
        if (images != null)
        {
            _opponentVanityFrame = images.DefaultVanityFrameSprite;
            _opponentPicture = images.GetDefaultProfilePicture(-1);
        }

        VanityItemManager vanityManager = CommonServiceFactory.GetService<VanityItemManager>();
        TextureManager texManager = CommonServiceFactory.GetService<TextureManager>();

        // These loads start only when there is an opponent and both services exist; their
        // callbacks overwrite the defaults and raise notifications again whenever they finish,
        // which may be after this method returns.
        if (_opponentInfo != null && vanityManager != null && texManager != null)
        {
            vanityManager.LoadVanityFrameSprite(_opponentInfo.EquippedVanityItems, (Sprite texture) =>
            {
                _opponentVanityFrame = texture;
                RaisePropertyChanged("OpponentVanityFrame", OpponentVanityFrame);
            });

            texManager.GetSpriteAsync(_opponentInfo.PictureUrlLarge, true, (Sprite texture) =>
            {
                _opponentPicture = texture;
                RaisePropertyChanged("OpponentPicture", OpponentPicture);
            });
        }

        // Announces whatever images are set right now, normally the defaults, so the dialog shows
        // something before the loads finish.
        RaisePropertyChanged("OpponentVanityFrame", OpponentVanityFrame);
        RaisePropertyChanged("OpponentPicture", OpponentPicture);
    }

    /// <summary>
    /// Sets the mode first, which clears the others, then stores the callbacks, refreshes tier and
    /// opponent data, and raises every property so bindings see the new mode. It then pushes the
    /// dialog as isolated; with no Views service or no stored dialog, nothing happens.
    /// </summary>
    public static void ShowGameStart(Action OnOkCallback, Action OnCancelCallback)
    {
        PVPWageringDialogViewModel pvpWageringDialogViewModel = (CommonServiceFactory.GetService<Views>() != null) ? CommonServiceFactory.GetService<Views>().PVPWageringDialogViewModel : null;
        if (pvpWageringDialogViewModel != null)
        {
            pvpWageringDialogViewModel.GameStart = true;
            pvpWageringDialogViewModel.OnOkCallback = OnOkCallback;
            pvpWageringDialogViewModel.OnCancelCallback = OnCancelCallback;
            pvpWageringDialogViewModel.Refresh();
            pvpWageringDialogViewModel.RaiseAllPropertiesChanged();
            CommonServiceFactory.GetService<RootViewStack>().Push(pvpWageringDialogViewModel, isIsolated: true);
        }
    }

    /// <summary>
    /// Same sequence as ShowGameStart, but in rematch mode, which swaps RewardLabel to the rematch
    /// question.
    /// </summary>
    public static void ShowConfirmRematch(Action OnOkCallback, Action OnCancelCallback)
    {
        PVPWageringDialogViewModel pvpWageringDialogViewModel = (CommonServiceFactory.GetService<Views>() != null) ? CommonServiceFactory.GetService<Views>().PVPWageringDialogViewModel : null;
        if (pvpWageringDialogViewModel != null)
        {
            pvpWageringDialogViewModel.ConfirmRematch = true;
            pvpWageringDialogViewModel.OnOkCallback = OnOkCallback;
            pvpWageringDialogViewModel.OnCancelCallback = OnCancelCallback;
            pvpWageringDialogViewModel.Refresh();
            pvpWageringDialogViewModel.RaiseAllPropertiesChanged();
            CommonServiceFactory.GetService<RootViewStack>().Push(pvpWageringDialogViewModel, isIsolated: true);
        }
    }

    /// <summary>
    /// Same sequence as ShowGameStart, in challenge-received mode, where ChallengeDetails names the
    /// opponent and the tier.
    /// </summary>
    public static void ShowChallengeReceived(Action OnOkCallback, Action OnCancelCallback)
    {
        PVPWageringDialogViewModel pvpWageringDialogViewModel = (CommonServiceFactory.GetService<Views>() != null) ? CommonServiceFactory.GetService<Views>().PVPWageringDialogViewModel : null;
        if (pvpWageringDialogViewModel != null)
        {
            pvpWageringDialogViewModel.AcceptChallenge = true;
            pvpWageringDialogViewModel.OnOkCallback = OnOkCallback;
            pvpWageringDialogViewModel.OnCancelCallback = OnCancelCallback;
            pvpWageringDialogViewModel.Refresh();
            pvpWageringDialogViewModel.RaiseAllPropertiesChanged();
            CommonServiceFactory.GetService<RootViewStack>().Push(pvpWageringDialogViewModel, isIsolated: true);
        }
    }

    /// <summary>
    /// Same sequence as ShowGameStart, in declined mode, where ChallengeDetails needs no opponent.
    /// </summary>
    public static void ShowChallengeDeclined(Action OnOkCallback, Action OnCancelCallback)
    {
        PVPWageringDialogViewModel pvpWageringDialogViewModel = (CommonServiceFactory.GetService<Views>() != null) ? CommonServiceFactory.GetService<Views>().PVPWageringDialogViewModel : null;
        if (pvpWageringDialogViewModel != null)
        {
            pvpWageringDialogViewModel.ChallengeDeclined = true;
            pvpWageringDialogViewModel.OnOkCallback = OnOkCallback;
            pvpWageringDialogViewModel.OnCancelCallback = OnCancelCallback;
            pvpWageringDialogViewModel.Refresh();
            pvpWageringDialogViewModel.RaiseAllPropertiesChanged();
            CommonServiceFactory.GetService<RootViewStack>().Push(pvpWageringDialogViewModel, isIsolated: true);
        }
    }

    /// <summary>
    /// The dialog is popped before the callback runs, so the callback runs with the dialog already
    /// off the stack and can push another view.
    /// </summary>
    public void OnCancel()
    {
        CommonServiceFactory.GetService<RootViewStack>().Pop();

        if (OnCancelCallback != null)
        {
            OnCancelCallback();
        }
    }

    /// <summary>
    /// Dismisses the dialog without running either callback.
    /// </summary>
    public void OnClose()
    {
        CommonServiceFactory.GetService<RootViewStack>().Pop();
    }

    /// <summary>
    /// Pops first and then runs the accept callback, in the same order as OnCancel.
    /// </summary>
    public void OnOK()
    {
        CommonServiceFactory.GetService<RootViewStack>().Pop();
        if (OnOkCallback != null)
        {
            OnOkCallback();
        }
    }
    #endregion Public Methods
}
