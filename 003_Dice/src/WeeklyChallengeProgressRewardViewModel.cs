/*
 * Presents the weekly challenge reward popup for two domain events: a received milestone prize
 * box, possibly a mega box, and the earned challenge goal with its featured dice. OnLoaded waits
 * for WeeklyChallengeManager before it registers the event handlers. Those handlers set the reward
 * state, raise the bound properties and push the view onto the root view stack. Each OnEnable
 * refreshes the vanity frame, the profile picture and the player's rank among challenge buddies.
 * For prize boxes, the prize layout and Got It button stay hidden until
 * ShowWeeklyChallengePrizes(true) arrives, which the prize box view model sends upwards when its
 * animation ends.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Dice.Client;
using Dice.Client.Modules.Economy;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.UI;
using RentaFen;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Common.PrizeBoxes;
using TorneVik.Common.RecurringChallenges;
using TorneVik.Dice.Common;

public class WeeklyChallengeProgressRewardViewModel : ViewModel
{

	private PrizeBoxDto _prizeBox;
    private WeeklyChallengeManager _weeklyChallengeManager;
    private TextureManager _textureManager;
    private bool _isMegaBox;
    private UserService _userService;
    private bool _isGoalReachedReward;
    private Sprite _diceReward;
    private Sprite _playerPicture;
    public List<GameObject> PrizeLayout;
    private Sprite _playerRank;
    private WeeklyChallengeStaticImages _wcStaticImages;
    private StaticImages _staticImages;
    private Sprite _playerVanityFrame;
    private bool _enableGotItButton;
    private bool _enablePrizeLayout;
    private int _milestoneScore;
    private bool _vanityDiceAlreadyUnlocked;

    /// <summary>
    /// Needs _weeklyChallengeManager and _textureManager, which OnLoaded sets once the manager
    /// service is available. The frame and picture load asynchronously and raise their properties
    /// in callbacks.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();

        GetVanityFrame();

        PlayerDto user = DataTransferObjectShims.DeviceUserInfoToPlayerDto(Singleton<UserService>.Instance.User);

        // Without a medium picture URL, PlayerPicture falls back to the temporary or default
        // profile sprite.
        if (user != null && user.PictureUrlMedium != null)
        {
            _textureManager.GetSpriteAsync(user.PictureUrlMedium, (texture) =>
            {
                _playerPicture = texture;
                RaisePropertyChanged("PlayerPicture", PlayerPicture);
            });
        }

        // The rank is the zero-based position of the player's score among all scores sorted high
        // to low. A score of 300 with buddies at 500, 300 and 100 sorts to 500, 300, 300, 100, and
        // IndexOf gives 1; ties take the earliest position.
        var rankedBuddies = new List<int> {_weeklyChallengeManager.RealTimeScore };

        if (_weeklyChallengeManager.CurrentChallengeBuddies != null)
        {
            foreach (var challengeBuddy in _weeklyChallengeManager.CurrentChallengeBuddies)
            {
                rankedBuddies.Add(challengeBuddy.Progress);
            }
        }

        rankedBuddies.Sort();
        rankedBuddies.Reverse();

        ServiceUtility.WaitForService((WeeklyChallengeStaticImages weeklyChallengeStaticImages) =>
        {
            _wcStaticImages = weeklyChallengeStaticImages;
            _playerRank = _wcStaticImages.GetWeeklyChallengeRank(rankedBuddies.IndexOf(_weeklyChallengeManager.RealTimeScore));
            RaisePropertyChanged("PlayerRankSprite", PlayerRankSprite);
        });
    }

	/// <summary>
	/// _staticImages is fetched directly, while the manager and user service may arrive later.
	/// PlayerName and PlayerPicture dereference _userService, so they rely on it having been set.
	/// </summary>
	protected virtual void OnLoaded()
	{
        CommonServiceFactory.Register(this);
		_staticImages = CommonServiceFactory.GetService<StaticImages>();
		
		ServiceUtility.WaitForService((WeeklyChallengeManager weeklyChallengeManager) =>
        {
			_weeklyChallengeManager = weeklyChallengeManager;
			_textureManager = CommonServiceFactory.GetService<TextureManager>();
			
			_isGoalReachedReward = false;
			
			RegisterEventHandlers();
		});

        ServiceUtility.WaitForService((UserService userService) =>
        {
            _userService = userService;
        });
	}

    /// <summary>
    /// Refreshes the prize text and starts with the prize layout and Got It button hidden.
    /// </summary>
    private void SetPrizeLayoutContent()
    {
        RaisePropertyChanged("PrizeLine", PrizeLine);
        RaisePropertyChanged("MilestoneScore", MilestoneScore);

        ShowWeeklyChallengePrizes(false);
    }

    /// <summary>
    /// Shows the default frame at once, then replaces it with the equipped frame after the
    /// coroutine reports its commodity key and that sprite has loaded.
    /// </summary>
    private void GetVanityFrame()
    {
        _playerVanityFrame = CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
        RaisePropertyChanged("PlayerVanityFrame", PlayerVanityFrame);

        var vim = CommonServiceFactory.GetService<VanityItemManager>();
        StartCoroutine(vim.GetEquippedCommodityKeyFromDomain("VanityFrames", key =>
        {
            vim.LoadVanityFrameSpriteFromCommodityKey(key, (texture) =>
            {
                _playerVanityFrame = texture;
                RaisePropertyChanged("PlayerVanityFrame", PlayerVanityFrame);
            });
        }));
    }

    /// <summary>
    /// At the top of the root view stack the view is popped. If it sits lower but is active, it is
    /// removed from the stack and transitioned out directly. In both cases the prize line and
    /// milestone score bindings are raised again.
    /// </summary>
    public void HidePopup()
    {
        if (CommonServiceFactory.GetService<RootViewStack>().Current == this)
        {
            CommonServiceFactory.GetService<RootViewStack>().Pop(null);
            HideLayouts();
        }
        else if (isActiveAndEnabled)
        {
            CommonServiceFactory.GetService<RootViewStack>().Remove(this);
            TransitionOut();
            HideLayouts();
        }
    }

    private void HideLayouts()
    {
        RaisePropertyChanged("PrizeLine", PrizeLine);
        RaisePropertyChanged("MilestoneScore", MilestoneScore);
    }

    private void RegisterEventHandlers()
    {
    	DomainEvents.RegisterDomainEventHandler<WeeklyChallengeRewardReceivedEvent>(evt =>
        {
        	_isGoalReachedReward = false;
        	_isMegaBox = evt.IsMegaBox;

            // A null PrizeBox keeps the previous box and milestone score, so PrizeLine and
            // MilestoneScore still reflect the last reward.
            if (evt.PrizeBox != null)
            {
                _prizeBox = evt.PrizeBox;
                _milestoneScore = evt.MilestoneScore;
                SetPrizeLayoutContent();
            }

        	// These bindings are raised for every reward event, with or without a prize box.
        	RaisePropertyChanged("HeaderTitle", HeaderTitle);
        	RaisePropertyChanged("PrizeTitle", PrizeTitle);
        	RaisePropertyChanged("PlayerScore", PlayerScore);
            RaisePropertyChanged("PlayerName", PlayerName);
        	RaisePropertyChanged("IsGoalReachedReward", IsGoalReachedReward);
        	RaisePropertyChanged("IsMegabox", IsMegabox);
            CommonServiceFactory.GetService<RootViewStack>().Push(this, true, true);
        });

		// Marks the goal reward, shows the Got It button at once and pushes the view. The featured
		// dice thumbnail loads asynchronously and is raised when it arrives. This handler requires
		// a current challenge with a featured item.
		DomainEvents.RegisterDomainEventHandler<WeeklyChallengeGoalEarnedEvent>(evt =>
        {
        	_isGoalReachedReward = true;

        	RaisePropertyChanged("HeaderTitle", HeaderTitle);
        	RaisePropertyChanged("PrizeTitle", PrizeTitle);
        	RaisePropertyChanged("PlayerScore", PlayerScore);
            RaisePropertyChanged("PlayerName", PlayerName);
        	RaisePropertyChanged("IsGoalReachedReward", IsGoalReachedReward);
        	RaisePropertyChanged("IsMegabox", IsMegabox);

            ShowGotItButton(true);

			CommonServiceFactory.GetService<CommodityAssetManager>().StartGetDiceThumbnailSprite(_weeklyChallengeManager.CurrentChallenge.FeaturedItem.CommodityKey, (texture) =>
			{
				_diceReward = texture;
				RaisePropertyChanged("DiceReward", _diceReward);
			});

			CommonServiceFactory.GetService<RootViewStack>().Push(this, true, true);

            var vanityItemKey = _weeklyChallengeManager.CurrentChallenge.FeaturedItem.CommodityKey;
            _vanityDiceAlreadyUnlocked = false;

            // Scans the unlocked vanity dice for the featured item. If it is not there yet, a
            // high-priority inventory refresh is queued, which raises an alert on error and
            // refreshes vanity items on success.
            foreach (var vanityItem in CommonServiceFactory.GetService<VanityItemManager>().GetUnlockedVanityItemsList(VanityItemManager.VanityDiceDomain))
            {
                if (vanityItem.CommodityKey == vanityItemKey)
                {
                    _vanityDiceAlreadyUnlocked = true;
                    break;
                }
            }

            if (!_vanityDiceAlreadyUnlocked)
            {
                NetworkService.QueueNetworkRequest(CommonServiceFactory.GetService<InventoryService>().UpdateInventory(inventoryError =>
                {
                    if (inventoryError != null)
                    {
                        DomainEvents.Raise(new AlertEvent
                            {
                                Title = LocalizationManager.GetString("InventoryRefreshError", "Sorry!",
                                                                      "Shown as the title of a popup message when there's an error refreshing the player's inventory"),
                                Message = LocalizationManager.GetString("InventoryRefreshErrorMessage", "We ran into an error while updating your account. Please try again in a moment.",
                                                                        "Shown as the body of a popup message when there's an error refreshing the player's inventory")
                            });
                    }
                    else
                    {
	                    CommonServiceFactory.GetService<VanityItemManager>().UpdateVanityItems();
                    }
                }, NetworkRequestPriority.High)); // high priority
            }
        });
    }

    public bool IsMegabox
    {
    	get { return _isMegaBox; }
    }

    /// <summary>
    /// Milestone rewards show an upper-cased prize box or mega box message. The goal reward names
    /// the featured dice, using an empty name when the dice manifest is not loaded.
    /// </summary>
    public string PrizeTitle
    {
    	get
    	{
    		if (!_isGoalReachedReward)
    		{
    			if (!_isMegaBox)
    				return LocalizationManager.GetString("WeeklyChallengeUnlockPrize", "You've unlocked a prize box!",
    				                                     "This message is shown when a user get a prize box for a completed milestone.").ToUpper();

    			return LocalizationManager.GetString("WeeklyChallengeUnlockMega", "You've unlocked a mega box!",
    			                                     "This message is shown when a user get a mega box for a completed milestone.").ToUpper();
    		}
    		else
            {
                string diceName = string.Empty;
                var manifest = CommonServiceFactory.GetService<CommodityService<DiceCommodityDto>>().CommodityManifest;
                if (manifest != null)
                {
                    diceName = manifest.GetCommodity(_weeklyChallengeManager.CurrentChallenge.FeaturedItem.CommodityKey).Name;
                }
                return string.Format(LocalizationManager.GetString("WcGoalUnlocked", "Congrats! You have unlocked the {0} dice. Check it out in your Dice Collection.", "Subtitle on the dialog when you obtain the wc goal reward"), diceName);
    		}
    	}
    }

    public string HeaderTitle
    {
    	get { return LocalizationManager.GetString("ScratcherWinTitle"); }
    }

    public string PlayerName
    {
        get { return _userService.User != null ? _userService.User.DisplayName : string.Empty; }
    }

    public string PlayerScore
    {
    	get
        {
    		// Empty until the manager has been delivered and has a current challenge.
    		if (_weeklyChallengeManager != null && _weeklyChallengeManager.CurrentChallenge != null)
            {
                 return string.Format(LocalizationManager.GetString("WeeklyChallengeScore", "{0} pts", "Scores shown in the weekly challenge lobby."), _weeklyChallengeManager.RealTimeScore);
            }

            return string.Empty;
        }
    }

    public string MilestoneScore
    {
        get
        {
            // Empty until a prize box event has supplied _prizeBox; the value shown is the
            // milestone score from that event.
            if (_weeklyChallengeManager != null && _prizeBox != null)
            {
                return string.Format(LocalizationManager.GetString("WeeklyChallengeScore", "{0} pts", "Scores shown in the weekly challenge lobby."), _milestoneScore);
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// Also invoked by SendMessageUpwards from the prize box view model when its animation
    /// completes. It shows or hides the prize layout together with the Got It button.
    /// </summary>
    public void ShowWeeklyChallengePrizes(bool show)
    {
        _enablePrizeLayout = show;
        RaisePropertyChanged("EnablePrizeLayout", EnablePrizeLayout);

        ShowGotItButton(show);
    }

    public void ShowGotItButton(bool show)
    {
        _enableGotItButton = show;
        RaisePropertyChanged("EnableGotItButton", EnableGotItButton);
    }

    public bool EnableGotItButton
    {
        get { return _enableGotItButton; }
    }

    public bool EnablePrizeLayout
    {
        get { return _enablePrizeLayout; }
    }

    public bool IsGoalReachedReward
    {
    	get { return _isGoalReachedReward; }
    }

    public Sprite DiceReward
    {
        get { return _diceReward; }
    }

    public Sprite PlayerPicture
    {
        get
        {
            // Order of preference: the temporary profile sprite first. Next, when no picture has
            // loaded and static images exist, the default picture for the user's id, or -1 without
            // a user. Otherwise the loaded picture.
            return DynamicImages.PlayerTempProfileSprite != null ? DynamicImages.PlayerTempProfileSprite 
                 : _playerPicture == null && _staticImages != null
                 ? _staticImages.GetDefaultProfilePicture(_userService.User != null ? _userService.User.Id : -1)
                 : _playerPicture;
        }
    }

    public Sprite PlayerRankSprite
    {
        get { return _playerRank; }
    }

    public Sprite PlayerVanityFrame
    {
        get { return _playerVanityFrame; }
    }

    /// <summary>
    /// Joins at most four prize box entries with " + ". Each entry is its commodity sprite,
    /// preceded by the thousands-formatted quantity unless the key contains VanityDice or
    /// VanityFrames. A box of six items yields four entries and three separators, and an empty box
    /// gives an empty string.
    /// </summary>
    public string PrizeLine
    {
        get
        {
            string prizeLine = string.Empty;
            if (_prizeBox != null && _prizeBox.Contents.NullSafeCount() > 0)
            {
                var contents = _prizeBox.Contents;
                var boxesToShow = Mathf.Min(contents.Count, 4);
                for (int i = 0; i < boxesToShow; i++)
                {
                    if (!contents[i].CommodityKey.Contains("VanityDice") &&
						!contents[i].CommodityKey.Contains("VanityFrames"))
                        prizeLine += contents[i].Quantity.ThousandsFormattedString();
                    prizeLine += CommodityStringHelper.GetSprite(contents[i].CommodityKey);

                    if (i != boxesToShow - 1)
                    {
                        prizeLine += " + ";
                    }
                }
            }

            return prizeLine;
        }
    }
}
