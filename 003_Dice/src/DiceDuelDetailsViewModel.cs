/*
 * Details screen for one Dice Duel. ShowDetailsView loads the scene, then sets the game and OK
 * callback and pushes the view. When the segue completes, LoadImages sets default sprites for both
 * players and starts async loads that replace them with profile pictures and vanity frames as each
 * arrives, each with its own change notification. The name and reward properties read the game on
 * every get, so Game must be set before the view binds. Start caches RankedPlayManager and
 * re-raises the opponent name when a version update arrives.
 */
using UnityEngine;
using RentaFen;
using Dice.Client.Modules;
using Dice.Client.Modules.Game;
using System;
using Dice.Client.Modules.Localization;
using Opencoding.CommandHandlerSystem;
using TorneVik.Common;
using TorneVik.Client.Services;

/// <summary>
/// Dice Duel Details view model.
/// 
/// View that displays the details of a Dice Duel.
/// </summary>
public class DiceDuelDetailsViewModel : ViewModel
{
    private Dice.Client.Modules.Game.Game _game;
    private RankedPlayManager _rankedPlayManager;
    /// <summary>
    /// LoadImages fills these sprites. Each starts as a default and can be overwritten later by an
    /// async callback, so the values may change after the screen is already showing.
    /// </summary>
    private Sprite _playerProfilePicture;
    private Sprite _playerVanityFrame;
    private Sprite _playerRankImage;
    private Sprite _opponentProfilePicture;
    private Sprite _opponentVanityFrame;
    private Sprite _opponentRankImage;

    protected override void Start()
    {
        base.Start();
        _rankedPlayManager = CommonServiceFactory.GetService<RankedPlayManager>();
        // Only OpponentName is refreshed on a version update. Its text combines localization with
        // the opponent's presence string.
        RegisterVersionChangeHandler((VersionUpdatedEvent evt) =>
        {
            RaisePropertyChanged("OpponentName", OpponentName);
        });
    }

    private void OnLoaded()
    {
        CommonServiceFactory.Register<DiceDuelDetailsViewModel>(this);
    }

    public static void ShowDetailsView(Game game, Action OnOkCallback)
    {
        // The scene loads asynchronously. The game and callback are assigned inside the callback,
        // before Push, so they are in place when HandleSegueComplete later calls LoadImages.
        CommonServiceFactory.GetService<Dice.Client.SceneLoader>().LoadSceneForViewModel<DiceDuelDetailsViewModel>((System.Action<DiceDuelDetailsViewModel>)delegate(DiceDuelDetailsViewModel detailsVM)
        {
            detailsVM.OnOkCallback = OnOkCallback;
            detailsVM.Game = game;
            CommonServiceFactory.GetService<RootViewStack>().Push(detailsVM);
        });
    }

    public override void HandleSegueComplete()
    {
        base.HandleSegueComplete();
        // The loads run only when the object is active and enabled. A disabled view skips both the
        // image loads and the property refresh.
        if (isActiveAndEnabled)
        {
            LoadImages();
            // This runs after LoadImages so the rank images reach the bindings, because LoadImages
            // sets them without their own notification.
            RaisePropertyChanged();
        }
    }

    public Game Game
    {
        get { return _game; }
        set { _game = value; }
    }

    public Action OnOkCallback
    {
        get; set;
    }

    public void OnOk()
    {
        CommonServiceFactory.GetService<RootViewStack>().Pop();
        if (OnOkCallback != null)
        {
            OnOkCallback();
        }
    }

    private void LoadImages()
    {
        // Without a game, every sprite keeps its previous value.
        if (_game == null)
        {
            return;
        }

        var texManager = CommonServiceFactory.GetService<Dice.Client.TextureManager>();

        // The default picture is set and raised first, so something shows while the medium-size
        // picture downloads. The async callback then replaces it.
        _playerProfilePicture = CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(_game.DevicePlayer.UserId);
        RaisePropertyChanged("PlayerProfilePicture", PlayerProfilePicture);
        if (_game.DevicePlayer.PictureUrlMedium != null)
        {
            texManager.GetSpriteAsync(_game.DevicePlayer.PictureUrlMedium, true, delegate(Sprite texture)
            {
                _playerProfilePicture = texture;
                RaisePropertyChanged("PlayerProfilePicture", PlayerProfilePicture);
            });
        }

        _playerVanityFrame = CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
        RaisePropertyChanged("PlayerVanityFrame", PlayerVanityFrame);

        VanityItemManager vim = CommonServiceFactory.GetService<VanityItemManager>();
        // The player's frame comes from the key equipped in the "VanityFrames" domain. A coroutine
        // on this object fetches it, and the loaded sprite replaces the default frame.
        StartCoroutine(vim.GetEquippedCommodityKeyFromDomain("VanityFrames", delegate(string key)
        {
            vim.LoadVanityFrameSpriteFromCommodityKey(key, delegate(Sprite texture)
            {
                _playerVanityFrame = texture;
                RaisePropertyChanged("PlayerVanityFrame", PlayerVanityFrame);
            });
        }));

        // When there is no opponent yet, -1 is passed as the user id for the default picture.
        _opponentProfilePicture = CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(_game.OpponentPlayer != null ? _game.OpponentPlayer.UserId : -1);
        RaisePropertyChanged("OpponentProfilePicture", OpponentProfilePicture);

        _opponentVanityFrame = CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
        RaisePropertyChanged("OpponentVanityFrame", OpponentVanityFrame);

        // Start may not have run yet when the segue completes, so the manager is fetched here if
        // it is still missing.
        if (_rankedPlayManager == null)
        {
            _rankedPlayManager = CommonServiceFactory.GetService<RankedPlayManager>();
        }

        if (_game.OpponentPlayer != null)
        {
            if (_game.OpponentPlayer.PictureUrlMedium != null)
            {
                texManager.GetSpriteAsync(_game.OpponentPlayer.PictureUrlMedium, true, delegate(Sprite texture)
                {
                    _opponentProfilePicture = texture;
                    RaisePropertyChanged("OpponentProfilePicture", OpponentProfilePicture);
                });
            }

            var vanityItemManger = CommonServiceFactory.GetService<VanityItemManager>();
            vanityItemManger.LoadVanityFrameSprite(_game.OpponentPlayer.EquippedVanityItems, delegate(Sprite texture)
            {
                _opponentVanityFrame = texture;
                RaisePropertyChanged("OpponentVanityFrame", OpponentVanityFrame);
            });
            // The opponent's rank image is set only when an opponent exists. Otherwise it keeps
            // its earlier value, which is null on the first load.
            _opponentRankImage = _rankedPlayManager.GetRankImage(_game.OpponentPlayer.RankedPlayRank.Wins, _game.OpponentPlayer.RankedPlayRank.MasterWinStreak);
        }
        // The player's rank image uses the active season's own rank wins and master win streak,
        // not data from the game.
        _playerRankImage = _rankedPlayManager.GetRankImage(_rankedPlayManager.ActiveSeason.Player.Rank.Wins, _rankedPlayManager.ActiveSeason.Player.Rank.MasterWinStreak);
    }

    public string PlayerName
    {
        get
        {
            var userSrv = CommonServiceFactory.GetService<UserService>();
            // A logged-in user's account name takes priority over the game's display name for the
            // device player.
            return userSrv != null && userSrv.IsLoggedIn ? userSrv.User.Name : _game.DevicePlayer.DisplayName;
        }
    }

    public string OpponentName
    {
        get
        {
            if (_game.OpponentPlayer != null)
            {
                // The presence string is placed before the display name, and the combined text
                // goes through SwapSearchingText.
                return LocalizationManager.SwapSearchingText(_game.OpponentPlayer.GetPresenceString() + _game.OpponentPlayer.DisplayName);
            }
            else
            {
                return LocalizationManager.GetString("DiceDuelsSearching", "Searching...", "This message is shown as the name of the opponent when the opponent of a Dice Duel has not been found for the player yet.");
            }
        }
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

    public Sprite OpponentProfilePicture
    {
        get { return _opponentProfilePicture; }
    }

    public Sprite OpponentVanityFrame
    {
        get { return _opponentVanityFrame; }
    }

    public Sprite OpponentRankImage
    {
        get { return _opponentRankImage; }
    }

    public bool HasOpponent
    {
        // False both when there is no opponent and when the opponent's user id is -1.
        get { return _game.OpponentPlayer != null ? _game.OpponentPlayer.UserId != -1 : false; }
    }

    public string BothPlayerReward
    {
        get
        {
            var rewardString = string.Empty;
            // The reward list comes from PlayerCreatedRankedPlayAnteRewards.CompleteGameIncentive
            // and is joined with " + " in the same way as WinnerReward.
            for (int i = 0; i < Game.PlayerCreatedRankedPlayAnteRewards.CompleteGameIncentive.Length; i++)
            {
                rewardString += Game.PlayerCreatedRankedPlayAnteRewards.CompleteGameIncentive[i].Quantity + CommodityStringHelper.GetSprite(Game.PlayerCreatedRankedPlayAnteRewards.CompleteGameIncentive[i].CommodityKey);
                if (i + 1 < Game.PlayerCreatedRankedPlayAnteRewards.CompleteGameIncentive.Length)
                {
                    rewardString += " + ";
                }
            }
            return LocalizationManager.GetString("RankedDetailsTwoIncentives", "Both players receive ~", "Multiple incentives shown on ranked details screen").LeanFormat(rewardString);
        }
    }

    public string WinnerReward
    {
        get
        {
            // The win rewards depend on which seat the device player holds. Player 1 reads
            // PlayerCreatedRankedPlayAnteRewards, and any other player reads
            // Player2RankedPlayAnteRewards.
            var rewards = (Game.DevicePlayer.UserId == Game.Player1.UserId) ? Game.PlayerCreatedRankedPlayAnteRewards.WinRewards : Game.Player2RankedPlayAnteRewards.WinRewards;
            var rewardString = new System.Text.StringBuilder();
            for (int i = 0; i < rewards.Length; i++)
            {
                rewardString.Append(rewards[i].Quantity + CommodityStringHelper.GetSprite(rewards[i].CommodityKey));
                if (i + 1 < rewards.Length)
                {
                    rewardString.Append(" + ");
                }
            }
            return LocalizationManager.GetString("RankedDetailsWinnerPrize", "Winner receives ~", "Prize shown on ranked cell").LeanFormat(rewardString);
        }
    }
}
