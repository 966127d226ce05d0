/*
 * Drives the rank-up dialog, which shows the player's picture, vanity frame, new rank image and
 * the rewards earned. ShowRankUpDialog finds the instance registered in OnLoaded, sets Rewards and
 * pushes it onto the root view stack. Setting Rewards snapshots the latest player data, loads the
 * images and raises a whole-model refresh. Each image starts as a default and is replaced when its
 * asynchronous load calls back. ClickContinue pops the dialog off the stack.
 */
using System.Text;
using Dice.Client;
using Dice.Client.Modules.Localization;
using RentaFen;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

public class DiceDuelsRankUpViewModel : ViewModel
{
    private PlayerInfoManager _playerInfoManager;
    private RankedPlayManager _rankedPlayManager;
    private CommodityAndQuantityModel[] _rewards;
    private PlayerDto _player;
    private Sprite _playerProfilePicture;
    private Sprite _playerVanityFrame;
    private Sprite _playerRankImage;

    public DiceDuelsRankUpViewModel()
    {
    }

    void OnLoaded()
    {
        CommonServiceFactory.Register(this);
        CommonServiceFactory.GetService<Views>().DiceDuelsRankUpViewModel = this;
    }

    protected override void Start()
    {
        base.Start();
        _playerInfoManager = CommonServiceFactory.GetService<PlayerInfoManager>();
        // The Rewards setter reads _playerInfoManager, so Start must have run before rewards are
        // assigned.
        _rankedPlayManager = CommonServiceFactory.GetService<RankedPlayManager>();
    }

    public static void ShowRankUpDialog(CommodityAndQuantityModel[] rewards)
    {
        var viewModel = CommonServiceFactory.GetService<DiceDuelsRankUpViewModel>();
        // When no instance is registered, the dialog is not shown and the rewards are dropped.
        if (viewModel != null)
        {
            viewModel.Rewards = rewards;
            CommonServiceFactory.GetService<RootViewStack>().Push(viewModel, true, true);
        }
    }

    public CommodityAndQuantityModel[] Rewards
    {
        get { return _rewards; }
        set
        {
            _rewards = value;
            // Player data is captured at the moment the rewards are set, and later updates are not
            // picked up.
            _player = _playerInfoManager.LatestPlayerData;
            LoadImages();
            RaisePropertyChanged(null, null);
        }
    }

    void LoadImages()
    {
        // Without player data the images from the previous showing remain.
        if (_player == null)
            return;

        var textureManager = CommonServiceFactory.GetService<TextureManager>();

        _playerProfilePicture = CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(_player.UserId);
        RaisePropertyChanged("PlayerProfilePicture", PlayerProfilePicture);
        textureManager.GetSpriteAsync(_player.PictureUrlMedium, true, texture =>
        {
            _playerProfilePicture = texture;
            RaisePropertyChanged("PlayerProfilePicture", PlayerProfilePicture);
        });

        _playerVanityFrame = CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
        RaisePropertyChanged("PlayerVanityFrame", PlayerVanityFrame);
        var vim = CommonServiceFactory.GetService<VanityItemManager>();
        StartCoroutine(vim.GetEquippedCommodityKeyFromDomain(
            "VanityFrames", key =>
            {
                vim.LoadVanityFrameSpriteFromCommodityKey(key, texture =>
                {
                    _playerVanityFrame = texture;
                    RaisePropertyChanged("PlayerVanityFrame", PlayerVanityFrame);
                });
            }));

        // The rank image is derived from wins and master win streak, the same inputs RankAchieved
        // uses for tier and level.
        _playerRankImage = _rankedPlayManager.GetRankImage(_player.RankedPlayRank.Wins, _player.RankedPlayRank.MasterWinStreak);
        RaisePropertyChanged("PlayerRankImage", PlayerRankImage);
    }

    public void ClickContinue()
    {
        CommonServiceFactory.GetService<RootViewStack>().Pop();
    }

    public Sprite PlayerProfilePicture
    {
        get { return _playerProfilePicture; }
    }

    public Sprite PlayerVanityFrame
    {
        get { return _playerVanityFrame; }
    }

    public Sprite PlayerRankImage
    {
        get { return _playerRankImage; }
    }

    public string RankAchieved
    {
        get
        {
            if (_rankedPlayManager == null || _player == null)
                return null;

            var tier = _rankedPlayManager.GetTierIndex(_player.RankedPlayRank.Wins, _player.RankedPlayRank.MasterWinStreak);
            var level = _rankedPlayManager.GetLevelIndex(_player.RankedPlayRank.Wins, _player.RankedPlayRank.MasterWinStreak, tier);
            // Tier 2, level 1 gives the key "Rank_2_1", whose sprite is placed into the localized
            // "achieved" text.
            var commodityKey = string.Format("Rank_{0}_{1}", tier, level);
            return LocalizationManager.GetString("RankAchieved", "~achieved!", "Rank achieved shown on rank up dialog").LeanFormat(CommodityStringHelper.GetSprite(commodityKey));
        }
    }

    public string Reward
    {
        get
        {
            if (_rewards == null || _rewards.Length == 0)
                return null;

            // At most the first two rewards are shown. Each is its quantity followed by the
            // commodity sprite, so 100 coins renders as "100" plus the coin sprite.
            if (_rewards.Length > 1)
            {
                return LocalizationManager.GetString("RankUpDialogMultipleRewards", "You win ~ + ~", "Multiple rewards shown on rank up dialog").LeanFormat(
                    _rewards[0].Quantity + CommodityStringHelper.GetSprite(_rewards[0].CommodityKey),
                    _rewards[1].Quantity + CommodityStringHelper.GetSprite(_rewards[1].CommodityKey));
            }

            return LocalizationManager.GetString("RankUpDialogReward", "You win ~", "Reward shown on rank up dialog").LeanFormat(
                _rewards[0].Quantity + CommodityStringHelper.GetSprite(_rewards[0].CommodityKey));
        }
    }
}
