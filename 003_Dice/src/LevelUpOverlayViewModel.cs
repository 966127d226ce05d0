/*
 * Level-up overlay that pushes itself onto RootViewStack when a LeveledUpEvent arrives for a
 * higher level than the last one shown. The event handler stores the level and achievement, looks
 * up the vanity, texture and user services, and classifies the reward into one of four overlay
 * types, which the text and visibility properties switch on. Once the push segue completes,
 * LoadImages fetches the profile picture and frame sprites asynchronously and updates the badge
 * colour; Continue pops the overlay. The handler is registered in OnLoaded, so the overlay reacts
 * only after that method has run.
 */
using UnityEngine;
using System.Collections;
using TorneVik.Common;
using RentaFen;
using System.Text;
using TorneVik.Client.Services;
using Dice.Client.Modules.Localization;

public class LevelUpOverlayViewModel : ViewModel
{

    private enum LevelUpOverlayType
    {
        NoVanityItem = 1,
        UnlockFrame = 2,
        UpgradedUnequipped = 3,
        UpgradedEquipped = 4
    }

    private AchievementWithProgress _achievement;
    private int _lastLevelShown;
    /// <summary>
    /// Defaults to 1, so the level text and badge have a value before any event arrives.
    /// </summary>
    int _levelReached = 1;
    protected Sprite _profilePicture;
    protected Sprite _profileVanityFrame;
    Color _badgeTitleColor = Color.black;

    protected VanityItemManager _vanityItemManager;
    private UserService _userService;
    protected Dice.Client.TextureManager _textureManager;

    private LevelUpOverlayType _usedOverlayType;
    private VanityItem _newVanityFrame;

    void OnLoaded()
    {
        DomainEvents.RegisterDomainEventHandler<Dice.Client.LeveledUpEvent>(evt =>
        {
            // Ignored while the overlay is already showing, or when the level is not above the
            // last one shown, so a repeated or older event does nothing.
            if (gameObject.activeInHierarchy == false && evt.LevelReached > _lastLevelShown)
            {
                // Clears the previous level-up's frame and sprites so stale images don't appear
                // while the new ones load.
                _newVanityFrame = null;
                _profilePicture = null;
                _profileVanityFrame = null;
                // Both fields get the new level: _lastLevelShown gates later events and
                // _levelReached feeds the displayed text and badge.
                _lastLevelShown = _levelReached = evt.LevelReached;
                _achievement = evt.Achievement;

                CommonServiceFactory.GetService<RootViewStack>().Push(this, true, true);

                _vanityItemManager = CommonServiceFactory.GetService<VanityItemManager>();
                _textureManager = CommonServiceFactory.GetService<Dice.Client.TextureManager>();
                _userService = CommonServiceFactory.GetService<UserService>();

                // Needs _achievement and _vanityItemManager, so it must run after both are set
                // above.
                SetUpOverlayType();

                RaisePropertyChanged(null, null);
            }
        });
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // _lastLevelShown starts at 0, so enabling the object before any level-up plays no sound.
        if(_lastLevelShown > 0)
        {
            RaiseTrigger("LevelUpSFX", null);
        }
    }

    public override void HandleSegueComplete()
    {
        base.HandleSegueComplete();
        // Unity cannot start a coroutine on an inactive object, so image loading is skipped if the
        // overlay was dismissed before the segue finished.
        if(isActiveAndEnabled)
        {
            StartCoroutine(LoadImages());
        }
    }


    private void SetUpOverlayType()
    {
        foreach (AchievementReward reward in _achievement.AchievementRewards)
        {
            // Each reward is looked up as a frame; if several rewards resolve to frames, the last
            // one wins.
            VanityItem item = _vanityItemManager.GetVanityItem(VanityItemManager.VanityFrameDomain, reward.CommodityKey);

            if (item != null)
            {
                _newVanityFrame = item;
            }
        }

        VanityItem prevEquippedVanity = _vanityItemManager.GetEquippedVanityItemForCurrentPlayer(VanityItemManager.VanityFrameDomain);

        // The order of checks matters. No frame gives NoVanityItem, and a level-1 frame is a fresh
        // unlock. A higher level of the frame currently equipped, while the classic frame isn't
        // equipped, gives UpgradedEquipped; any other higher level gives UpgradedUnequipped. For
        // example, an equipped frame named A and a new level-2 frame named A give
        // UpgradedEquipped.
        if (_newVanityFrame == null)
        {
            _usedOverlayType = LevelUpOverlayType.NoVanityItem;
        }
        else if (_newVanityFrame.VanityFramesMetadata.FrameLevel == 1)
        {
            _usedOverlayType = LevelUpOverlayType.UnlockFrame;
        }
        else if (!_vanityItemManager.IsClassicFrameEquipped && prevEquippedVanity.VanityFramesMetadata.FrameName == _newVanityFrame.VanityFramesMetadata.FrameName)
        {
            _usedOverlayType = LevelUpOverlayType.UpgradedEquipped;  
        }
        else
        {
            _usedOverlayType = LevelUpOverlayType.UpgradedUnequipped;   
        }
    }

    protected IEnumerator LoadImages()
    {
        //Ensure all info is ready:
        while (_vanityItemManager == null || _textureManager == null || _userService == null)
        {
            yield return null;
        }

        if (_userService.User.UserPicture != null && _userService.User.UserPicture.Large != null)
        {
            _textureManager.GetSpriteAsync(_userService.User.UserPicture.Large, true, (texture) =>
            {
                _profilePicture = texture;
                RaisePropertyChanged("ProfilePicture", ProfilePicture);
            });
        }

        // Shows the newly awarded frame if there is one, otherwise the frame the player currently
        // has equipped.
        string profileVanityFrameKey = (_newVanityFrame != null) ? _newVanityFrame.CommodityKey : _vanityItemManager.GetEquippedVanityItem(VanityItemManager.VanityFrameDomain).CommodityKey;

        CommonServiceFactory.GetService<VanityItemManager>().LoadVanityFrameSpriteFromCommodityKey(profileVanityFrameKey, (texture) =>
        {
            _profileVanityFrame = texture;
            RaisePropertyChanged("ProfileVanityFrame", ProfileVanityFrame);   
        });

		// The badge title colour depends only on the level reached.
		_badgeTitleColor = CommonServiceFactory.GetService<StaticImages>().GetBadgeTitleColorForLevel(_levelReached);
        
        RaisePropertyChanged(null, null);
    }

    #region Properties

    public Sprite ProfilePicture
    {
        get
        {
            // Priority order is a temporary profile sprite, then the loaded picture, then a
            // default picture chosen by user id, using -1 when no user is known.
            if (DynamicImages.PlayerTempProfileSprite != null)
            {
                return DynamicImages.PlayerTempProfileSprite;
            }
            if (_profilePicture == null)
            {
                int userId = (_userService != null &&_userService.User != null) ? _userService.User.Id : -1;
                return CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(userId);
            }
            else
            {
                return _profilePicture;
            }
        }
    }

    public Sprite PlayerBadgeRank
    {
        get
        {
            StaticImages staticImages = CommonServiceFactory.GetService<StaticImages>();

            if (staticImages != null)
            {
                return staticImages.LevelBadgeImageSprite(_levelReached);
            }

            return null;
        }
    }

    public string Level
    {
        get { return _levelReached.ToString(); }
    }

    public Sprite ProfileVanityFrame
    {
        get  
        {
            return _profileVanityFrame;
       }
    }

    public string PlayerLevel
    {
        get 
        {
            // Each template receives the level string through LeanFormat. The default branch
            // covers the zero value that applies before SetUpOverlayType has run.
            switch (_usedOverlayType)
            {
                case LevelUpOverlayType.NoVanityItem:
                    return LocalizationManager.GetString("LevelUpRewardTitleNoVanityItem", "You reached <b>Level ~</b>", "This is shown on the LevelUpOverlay when the player Levels up with no vanity item rewarded").LeanFormat(_levelReached.ToString());
                case LevelUpOverlayType.UnlockFrame:
                    return LocalizationManager.GetString("LevelUpRewardTitleUnlockFrame", "You reached <b>Level ~</b> & unlocked the", "This is shown on the LevelUpOverlay when the player Levels up with a new vanity item rewarded").LeanFormat(_levelReached.ToString());
                case LevelUpOverlayType.UpgradedUnequipped:
                    return LocalizationManager.GetString("LevelUpRewardTitleUpgradedUnequipped", "You reached <b>Level ~</b> & upgraded the", "This is shown on the LevelUpOverlay when the player Levels up with a vanity item upgrade").LeanFormat(_levelReached.ToString());
                case LevelUpOverlayType.UpgradedEquipped:
                    return LocalizationManager.GetString("LevelUpRewardTitleUpgradedEquipped", "You reached <b>Level ~</b> & upgraded your currently equipped", "This is shown on the LevelUpOverlay when the player Levels up with an equipped vanity item upgrade").LeanFormat(_levelReached.ToString());
                default:
                    return LocalizationManager.GetString("LevelUpRewardTitleNoVanityItem", "You reached <b>Level ~</b>", "This is shown on the LevelUpOverlay when the player Levels up with no vanity item rewarded").LeanFormat(_levelReached.ToString());
            }
        }
    }

    public bool ShowCheckmark
    {
        get 
        {
            // The checkmark and the profile picture both appear only when the upgraded frame is
            // the one currently equipped.
            return _usedOverlayType == LevelUpOverlayType.UpgradedEquipped;
        }
    }

    public bool ShowProfilePicture
    {
        get 
        {
            return _usedOverlayType == LevelUpOverlayType.UpgradedEquipped;
        }
    }

    public string FrameName
    {
        get 
        {
            return _newVanityFrame != null ? _newVanityFrame.CommodityName : System.String.Empty;
        }
    }

    public Color BadgeTitleColor
    {
        get {return _badgeTitleColor;}
    }

    public string BannerTitle
    {
        get 
        {
            return LocalizationManager.GetString("BannerTitle", "CONGRATULATIONS!", "This is the banner title on the LevelUpOverlay when the player levels up").LeanFormat(_levelReached.ToString());
        }
    }

    public string Rewards
    {
        get
        {
            // Returns an empty string when there is no achievement or no reward list, and also
            // when the list is empty; frame rewards are skipped in the text.
            if ( _achievement != null  && _achievement.AchievementRewards != null )
            {
                var sb = new StringBuilder();
                sb.Append(LocalizationManager.GetString("LevelUpBonus"));
                sb.Append(" <size=32><font=\"NovecentowideLight-SDF\">");

                if (_achievement.AchievementRewards.Count > 0)
                {
                    for (int i = 0; i < _achievement.AchievementRewards.NullSafeCount(); i++)
                    {
                        VanityItem item = _vanityItemManager.GetVanityItem(VanityItemManager.VanityFrameDomain, _achievement.AchievementRewards[i].CommodityKey);

                        if (item == null)
                        {
                            // Entries after index 0 get a leading '+', so two non-frame rewards of
                            // 50 and 3 produce '50 <sprite>+3 <sprite>' between the opening and
                            // closing tags.
                            sb.Append(string.Format("{0}{1} {2}", (i == 0) ? string.Empty : "+", _achievement.AchievementRewards[i].Quantity,CommodityStringHelper.GetSprite(_achievement.AchievementRewards[i].CommodityKey, null, null)));
                        }
                    }
                    sb.Append(LocalizationManager.GetString("</font></size>"));
                    return sb.ToString();
                }   
            }
            return System.String.Empty;
        }
    }

    #endregion

    public void Continue()
    {
        // Pops the view that the level-up handler pushed.
        CommonServiceFactory.GetService<RootViewStack>().Pop();

    }
}
