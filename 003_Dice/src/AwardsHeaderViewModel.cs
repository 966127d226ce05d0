/*
 * Fills the header of the awards view with the player's name, picture, frame, level badge and XP
 * figures. Each time the object is enabled, Setup waits for services, authentication, vanity item
 * loading and the awards manager's progress before raising change notifications. It swaps in the
 * loaded profile picture and equipped frame when their asynchronous loads call back. Until then
 * the properties fall back to empty text, zero and default sprites.
 */
using Dice.Client;
using Dice.Client.Modules.Localization;
using RentaFen;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TorneVik.Client.Services;
using TorneVik.Common;

public class AwardsHeaderViewModel : ViewModel
{
    UserService _userService;
    UserAchievementsV4Dto _userProgress;

    int _playerProfileFrameLevel;

    Sprite _playerProfileFrame;
    Sprite _playerProfilePicture;

    AwardsManager _awardsManager;
    
    /// <summary>
    /// False until Setup has fetched the awards manager, then mirrors whether awards have been
    /// populated.
    /// </summary>
    public bool IsLoaded
    {
        get
        {
            if(_awardsManager != null)
            {
                return _awardsManager.AwardsPopulated;
            }

            return false;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Starts on every enable, so the header reloads each time it is shown.
        StartCoroutine(Setup());
    }

    IEnumerator Setup()
    {
        _userService = CommonServiceFactory.GetService<UserService>();
        AuthenticationManager authManager = CommonServiceFactory.GetService<AuthenticationManager>();

        // Every later step uses the user and other services, so nothing proceeds until the
        // services are initialised and authentication is ready.
        yield return new WaitWhile(() => !AppConfig.IsTorneVikServicesInitialized || !authManager.IsReadyToPlay);

        // -1 stands for no user when picking the default picture.
        int userId = _userService.User == null ? -1 : _userService.User.Id;

        _playerProfilePicture = CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(userId);

        if (_userService.User != null && _userService.User.UserPicture != null && _userService.User.UserPicture.Large != null)
        {
            // The default picture is shown at once and replaced when the large picture finishes
            // loading.
            CommonServiceFactory.GetService<TextureManager>().GetSpriteAsync(_userService.User.UserPicture.Large, true, (texture) =>
            {
                _playerProfilePicture = texture;
                RaisePropertyChanged("PlayerProfilePicture", PlayerProfilePicture);
            });
        }

        _playerProfileFrame = CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;

        var vanItemManager = CommonServiceFactory.GetService<VanityItemManager>();
        bool result = vanItemManager.HasFinishedLoadingItems;
        // Polls once per frame until vanity items have loaded.
        while(!result)
        {
            result = vanItemManager.HasFinishedLoadingItems;
            yield return null;
        }

        _awardsManager = CommonServiceFactory.GetService<AwardsManager>();
        _userProgress = _awardsManager.UserProgress;
        // Polls each frame because the awards manager may not have progress yet; the properties
        // below read this cached value.
        while (_userProgress == null)
        {
            yield return null;
            _userProgress = _awardsManager.UserProgress;
        }

        // Raised once progress exists so bindings refresh with real values.
        RaisePropertyChanged(null, null);

        while (!vanItemManager.HasSetEquippedVanityItems)
        {
            yield return null;
        }

        // Waits for equipped items to be set before asking for the equipped frame's commodity key,
        // then loads its sprite over the default frame.
        StartCoroutine(vanItemManager.GetEquippedCommodityKeyFromDomain("VanityFrames", delegate(string key)
        {
            CommonServiceFactory.GetService<VanityItemManager>().LoadVanityFrameSpriteFromCommodityKey(key, (texture) =>
            {
                _playerProfileFrame = texture;
                RaisePropertyChanged("PlayerProfileFrame", PlayerProfileFrame);
            });
                    
            
        }));
    }

    public string PlayerName
    {
        get
        {
            return _userService == null || _userService.User == null ? string.Empty : _userService.User.Name;
        }
    }

    public int TotalXPEarnedThisLevel
    {
        get
        {
            // Returns the stars-in-inventory count, the same value as StarsInInventory.
            return _userProgress == null ? 0 : _userProgress.StarsInInventory;
        }
    }

    public string PlayerInformation
    {
        get
        {
            return string.Format(LocalizationManager.GetString("AchievementsPlayerInformation", "{0} | {1} XP", "Player name and current xp displayed on achievements view"), PlayerName, TotalXPEarnedThisLevel);
        }
    }

    public Sprite PlayerProfilePicture
    {
        get
        {
            return _playerProfilePicture;
        }
    }

    public Sprite PlayerProfileFrame
    {
        get
        {
            return _playerProfileFrame;
        }
    }

    public string ProfileFrameLevelText
    {
        get
        {
            return _playerProfileFrameLevel.ToString();
        }
    }

    public int TotalXPToNextLevel
    {
        get
        {
            // Zero when the manager or its next level is missing.
            return _awardsManager == null ? 0 : _awardsManager.NextLevel == null ? 0 : _awardsManager.NextLevel.MetricQuantity;
        }
    }

    public string XPToNextLevelInfo
    {
        get
        {
            if (_awardsManager == null)
            {
                return string.Empty;
            }

            // The level shown is one above the current level.
            return string.Format(LocalizationManager.GetString("StatsViewXPToNextLevelInfo", "<color=#008000ff>{0} XP</color> <color=#0679A5FF>needed to reach level {1}</color>", "Text displayed in the stats view to indicate the players XP needed till the next level"), CurrentXPToNextLevel, _awardsManager.Level + 1);
        }
    }

    public int CurrentXPToNextLevel
    {
        get
        {
            // Example: 500 XP for the next level with 320 progress gives 180 still needed.
            return _awardsManager == null ? 0 : _awardsManager.NextLevel == null ? 0 : _awardsManager.XpForNextLevel - (int)_awardsManager.NextLevel.MetricProgress;
        }
    }

    public float ProgressPercentage
    {
        get
        {      
            // The non-zero TotalXPToNextLevel check also ensures NextLevel exists before it is
            // read. Example: 320 of 1000 gives 0.32.
            if (_awardsManager != null && TotalXPToNextLevel != 0)
            {
                return ((float)_awardsManager.NextLevel.MetricProgress / (float)TotalXPToNextLevel);
            }

            return 0.0f;
        }

        // setter avoids warning
        // property or indexer cannot have void type
        set { }
    }

    public int StarsInInventory
    {
        get
        {
            return _userProgress == null ? 0 : _userProgress.StarsInInventory;
        }
    }

    public Sprite RankBadge
    {
        get
        {
            StaticImages images = CommonServiceFactory.GetService<StaticImages>();

            // Shows the level 1 badge until Setup has fetched the awards manager.
            return _awardsManager == null ? images.LevelBadgeImageSprite(1) : images.LevelBadgeImageSprite(_awardsManager.Level);
        }
    }

    public UserAchievementsV4Dto UserProgress
    {
        // Write-only; it replaces the cached progress that the XP and star properties read.
        set
        {
            _userProgress = value;
        }
    }
}
