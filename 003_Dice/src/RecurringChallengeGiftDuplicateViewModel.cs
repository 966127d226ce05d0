/*
 * Runs the dialog shown when a recurring-challenge gift turns out to be a duplicate vanity die,
 * where the player picks a buddy or "feeling lucky" and then starts a gifting game. Awake looks up
 * GiftDuplicateManager and SelectBuddiesChallengeManager and subscribes to their property-change
 * events, so picture, feel-lucky and buddy-selection changes reach this view's bindable
 * properties. OnEnable refreshes texts, rarity and pictures while the view is transitioning, and
 * loads the die's face sprites asynchronously. The _buddiesLoadedWhileVMActive flag is set by Show
 * and by the first CallSelectFriend, and cleared by Transition, TransitionOut and CloseDialog; the
 * buddy list's LoadData runs only while it is false.
 */
using System;
using System.Collections.Generic;
using Dice.Client;
using Dice.Client.Modules.Economy;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.UI;
using RentaFen;
using Opencoding.CommandHandlerSystem;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

public class RecurringChallengeGiftDuplicateViewModel : ViewModel
{
	private GiftDuplicateManager _giftDuplicateManager;
	private SelectBuddiesChallengeManager _selectBudiesManager;
    /// <summary>
    /// When true, CallSelectFriend skips reloading the buddy list and only transitions to it.
    /// </summary>
    private bool _buddiesLoadedWhileVMActive;
	
	public RecurringChallengeGiftDuplicateViewModel()
	{
		
	}

	#region Texts
    public string GiftPanelTitle { get {return LocalizationManager.GetString("RChallengeGiftDuplicateTitle", "GIFTING GAME", "When player reach the weekly goal and gift is a duplicate"); } }

    public string GiftPanelSubTitle
    {
        get
        {
            // The item name fills the "{0} DICE" pattern. If the name can't be resolved,
            // GetDuplicateItemName returns string.Empty, so the subtitle shows only the localized
            // remainder.
            return (string.Format(LocalizationManager.GetString("RChallengeGiftDuplicateGiftPanelSubTitle", "{0} DICE", "SubTitle for the main gift"), GetDuplicateItemName().ToUpper()));
        }
    }

    /// <summary>
    /// Maps the duplicate item's StoreRarity onto four cumulative icon flags. For example, rarity 2
    /// sets RarityIcon1 and RarityIcon2 to true and RarityIcon3 and RarityIcon4 to false. A null or
    /// non-positive rarity leaves the flags at their previous values and raises no change.
    /// </summary>
    public void SetRarity()
    {
        int? value = CommonServiceFactory.GetService<CommodityService<DiceCommodityDto>>().CommodityManifest.GetCommodity(_giftDuplicateManager.DuplicateItemCommodityKey).StoreRarity;

        if (value.HasValue)
        {
            if (value.HasValue && value > 0)
            {
                _rarityIcon1 = (value.HasValue && value.Value >= 1);
                _rarityIcon2 = (value.HasValue && value.Value >= 2);
                _rarityIcon3 = (value.HasValue && value.Value >= 3);
                _rarityIcon4 = (value.HasValue && value.Value >= 4);
                RaisePropertyChanged("RarityIcon1", RarityIcon1);
                RaisePropertyChanged("RarityIcon2", RarityIcon2);
                RaisePropertyChanged("RarityIcon3", RarityIcon3);
                RaisePropertyChanged("RarityIcon4", RarityIcon4);
            }
        }
    }
    
    bool _rarityIcon1;
    public bool RarityIcon1 { get { return _rarityIcon1; } }

    bool _rarityIcon2;
    public bool RarityIcon2 { get { return _rarityIcon2; } }

    bool _rarityIcon3;
    public bool RarityIcon3 { get { return _rarityIcon3; } }

    bool _rarityIcon4;
    public bool RarityIcon4 { get { return _rarityIcon4; } }

    private bool IsGiftGameStarted
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Looks the duplicate commodity key up as a VanityDice item. It returns string.Empty when the
    /// key is null or no such item exists.
    /// </summary>
    private string GetDuplicateItemName()
    {
        if (_giftDuplicateManager.DuplicateItemCommodityKey != null)
        {
            VanityItem vanityItem = CommonServiceFactory.GetService<VanityItemManager>()
                .GetVanityItem(VanityItem.VanityItemType.VanityDice.ToString(), _giftDuplicateManager.DuplicateItemCommodityKey);

            if (vanityItem != null)
            {
                return vanityItem.CommodityName;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// The null-coalesce lets bindings receive "" instead of null before a duplicate key is set.
    /// </summary>
    public string GiftDuplicateCommodityKey { get { return _giftDuplicateManager.DuplicateItemCommodityKey ?? string.Empty; } }

    public string PlayerDisplayName { get { return _giftDuplicateManager.PlayerDisplayName.ToUpper(); } }

    /// <summary>
    /// The choice goes in this order: "feeling lucky" wins over any selected buddy, then the
    /// "select a buddy" prompt when no friend id is set, otherwise the selected buddy's name. All
    /// results are upper-cased.
    /// </summary>
    public string SelectedFriendDisplayName
    {
        get
        {
            if (IsFeelLucky)
            {
                return LocalizationManager.GetString("RChallengeGiftDuplicateFeelLuckyFriendDescription", "Feeling lucky", "Text below friend picture, when feeling lucky was selected").ToUpper();
            }
            else
            {
                if (!IsFriendSelected)
                {
                    return LocalizationManager.GetString("RChallengeGiftDuplicateSelectABuddy", "Select a buddy", "Text below picture").ToUpper();
                }
                else
                {
                    return _selectBudiesManager.GiftDuplicateBuddySelectedInList.User.Name.ToUpper();
                }
            }      
        }
    }
    #endregion

    #region Images

    public Sprite PlayerProfilePicture { get; private set; }

    public Sprite PlayerVanityFramePicture { get; private set; }

    public Sprite SelectedFriendProfilePicture { get; private set; }

    public Sprite SelectedFriendFramePicture { get; private set; }


    #endregion

    /// <summary>
    /// The gift manager's SelectedFriendId is the single source of selection. Any id of -1 or below
    /// means no friend, and 0 counts as selected.
    /// </summary>
    public bool IsFriendSelected { get { return _giftDuplicateManager.SelectedFriendId > -1; } }

    public bool IsFriendSelectedOrFeelingLucky { get { return IsFriendSelected || IsFeelLucky; } }

    public bool IsFeelLucky { get; set; }

	/// <summary>
	/// Re-raises the two values that depend on the buddy choice, so the panel reflects a selection
	/// made while another view was on top.
	/// </summary>
	public void OnComingBack()
	{
        RaisePropertyChanged("SelectedFriendDisplayName", SelectedFriendDisplayName);
        RaisePropertyChanged("IsFriendSelectedOrFeelingLucky", IsFriendSelectedOrFeelingLucky);
	}

	#region LoadPictures

    /// <summary>
    /// Without a selected friend this falls back to the default profile sprite, so the slot is
    /// never left with a stale buddy's picture.
    /// </summary>
    private void LoadSelectedFriendProfilePicture()
    {
        if (!IsFriendSelected)
        {
            SelectedFriendProfilePicture = CommonServiceFactory.GetService<StaticImages>().DefaultProfilePictureSprite;
        }
        else
        {
            SelectedFriendProfilePicture = _selectBudiesManager.LastSelectedFriendProfilePicture;
        }
        RaisePropertyChanged("SelectedFriendProfilePicture", SelectedFriendProfilePicture);
    }

	/// <summary>
	/// Same fallback rule as the profile picture, using the default vanity frame sprite.
	/// </summary>
	private void LoadSelectedFriendFramePicture()
	{
        if (!IsFriendSelected)
		{
			SelectedFriendFramePicture = CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
		}
        else
        {
            SelectedFriendFramePicture = _selectBudiesManager.LastSelectedFriendFramePicture;
			}
        
        RaisePropertyChanged("SelectedFriendFramePicture", SelectedFriendFramePicture);
	}
    #endregion

    #region LoadDiceFaces

    /// <summary>
    /// Each face getter returns null until LoadDiceFaces has created _dieSkin, so bindings can read
    /// them before the sprites arrive.
    /// </summary>
    public Sprite DiceTexture1 { get { return _dieSkin == null ? null : _dieSkin.GetHeldDieTexture(1); } }

    public Sprite DiceTexture2 { get { return _dieSkin == null ? null : _dieSkin.GetHeldDieTexture(2); } }

    public Sprite DiceTexture3 { get { return _dieSkin == null ? null : _dieSkin.GetHeldDieTexture(3); } }

    public Sprite DiceTexture4 { get { return _dieSkin == null ? null : _dieSkin.GetHeldDieTexture(4); } }

    public Sprite DiceTexture5 { get { return _dieSkin == null ? null : _dieSkin.GetHeldDieTexture(5); } }

    public Sprite DiceTexture6 { get { return _dieSkin == null ? null : _dieSkin.GetHeldDieTexture(6); } }

    protected DieSkinHolder _dieSkin;

    #endregion

	/// <summary>
	/// Registers this instance with the Views service; the static Show relies on that registration
	/// to find it.
	/// </summary>
	protected virtual void OnLoaded()
    {
		CommonServiceFactory.GetService<Views>().RChallengeGiftDuplicateViewModel = this;
		}

   /// <summary>
   /// Does nothing if no instance has registered itself through OnLoaded.
   /// </summary>
   public static void Show()
    {
        RecurringChallengeGiftDuplicateViewModel view = CommonServiceFactory.GetService<Views>().RChallengeGiftDuplicateViewModel;
        if ((view != null))
        {
           // Marks the buddy list as already loaded, so a later CallSelectFriend only transitions
           // without calling LoadData, until a transition or CloseDialog clears the flag.
           view._buddiesLoadedWhileVMActive = true;
           CommonServiceFactory.GetService<RootViewStack>().Push(view, true, true);
        }
    }

    /// <summary>
    /// The manager references resolved here are used by every other member, so the other members
    /// expect Awake to have run first. The player's pictures are copied once now, and after that
    /// they are kept current by the handler below.
    /// </summary>
    private void Awake()
    {
        CommandHandlers.RegisterCommandHandlers(this);
		_giftDuplicateManager = CommonServiceFactory.GetService<GiftDuplicateManager>();
		_selectBudiesManager = CommonServiceFactory.GetService<SelectBuddiesChallengeManager>();
		//Save references to appropriate icons
		PlayerProfilePicture = _giftDuplicateManager.PlayerProfilePicture;
		RaisePropertyChanged("PlayerProfilePicture", PlayerProfilePicture);

		PlayerVanityFramePicture = _giftDuplicateManager.PlayerVanityFramePicture;
		RaisePropertyChanged("PlayerVanityFramePicture", PlayerVanityFramePicture);

		// Updates arriving after Awake, such as those following the Load calls in OnEnable, come
		// through this handler and are matched by property name.
		_giftDuplicateManager.OnPropertyChanged += (propertyName) =>
		{
			if (propertyName == "PlayerProfilePicture")
			{
				PlayerProfilePicture = _giftDuplicateManager.PlayerProfilePicture;
				RaisePropertyChanged("PlayerProfilePicture", PlayerProfilePicture);
			}
			else if (propertyName == "PlayerVanityFramePicture")
			{
				PlayerVanityFramePicture = _giftDuplicateManager.PlayerVanityFramePicture;
				RaisePropertyChanged("PlayerVanityFramePicture", PlayerVanityFramePicture);
			}
		};

        _selectBudiesManager.OnPropertyChanged += (propertyName) =>
        {
            if (propertyName == "IsFeelLucky")
            {
                IsFeelLucky = _selectBudiesManager.IsFeelLucky;
                RaisePropertyChanged("IsFeelLucky", IsFeelLucky);
            }
        };

		// The friend id must be stored before the raises and picture loads below, because
		// IsFriendSelected and both Load methods read it.
		CommonServiceFactory.GetService<SelectBuddiesChallengeManager>().OnPropertyChanged += (propertyName) =>
		{
            if (propertyName == "GiftDuplicateBuddySelectedInList")
            {
				_giftDuplicateManager.SelectedFriendId = CommonServiceFactory.GetService<SelectBuddiesChallengeManager>()
					.GiftDuplicateBuddySelectedInList.User.UserId;
				RaisePropertyChanged("IsFriendSelected", IsFriendSelected);
                RaisePropertyChanged("IsFriendSelectedOrFeelingLucky", IsFriendSelectedOrFeelingLucky);
				RaisePropertyChanged("SelectedFriendDisplayName", SelectedFriendDisplayName);

				LoadSelectedFriendFramePicture();
				LoadSelectedFriendProfilePicture();
			}
		};
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Skips the refresh when the object isn't actually active in the scene hierarchy.
        if (!gameObject.activeInHierarchy) return;

		// The full refresh runs only while the view is transitioning, not on every enable.
		if (IsTransitioning == true)
        {
			LoadDiceFaces();

            //getText for controls
            RaisePropertyChanged("GiftPanelSubTitle", GiftPanelSubTitle);
            RaisePropertyChanged("PlayerProfilePicture", PlayerProfilePicture);

            RaisePropertyChanged("IsFriendSelected", IsFriendSelected);
            RaisePropertyChanged("IsFriendSelectedOrFeelingLucky", IsFriendSelectedOrFeelingLucky);

            SetRarity();

            // These ask the gift manager to reload the player's pictures. The new sprites reach
            // this view through the OnPropertyChanged handler set up in Awake.
            _giftDuplicateManager.LoadPlayerVanityFramePicture();
            _giftDuplicateManager.LoadPlayerProfilePicture();
            LoadSelectedFriendProfilePicture();
            LoadSelectedFriendFramePicture();
        }
    }

    /// <summary>
    /// Requests the duplicate die's skin sprites as a coroutine on this component. It does nothing
    /// when no duplicate key is set.
    /// </summary>
    public void LoadDiceFaces()
    {
            string commodityKey = _giftDuplicateManager.DuplicateItemCommodityKey;
			if (commodityKey != null)
			{
				StartCoroutine(CommonServiceFactory.GetService<CommodityAssetManager>().GetDiceSkinSprite(commodityKey, false, delegate(Sprite[] textures)
				{
					// A fresh holder replaces any previous skin before the sprites are checked.
					_dieSkin = new DieSkinHolder();
					foreach (Sprite t in textures)
					{
						if (t.texture.height == 8 && t.texture.width == 8) // because 8x8 pxs is a invalid size.
						{
							Debug.LogError("Failed to load texture " + t.texture.name + " so vanity dice won't be visible");
							return;
						}
					}

					// Faces are applied and announced only if the view is still active and enabled
					// when the sprites arrive.
					if (_dieSkin != null && isActiveAndEnabled)
					{
                    _dieSkin.SetSkin(textures);
                    RaisePropertyChanged("DiceTexture1", DiceTexture1);
                    RaisePropertyChanged("DiceTexture2", DiceTexture2);
                    RaisePropertyChanged("DiceTexture3", DiceTexture3);
                    RaisePropertyChanged("DiceTexture4", DiceTexture4);
                    RaisePropertyChanged("DiceTexture5", DiceTexture5);
                    RaisePropertyChanged("DiceTexture6", DiceTexture6);
				}
				}));
			}
    }

    #region CommandHandlers

    /// <summary>
    /// Closing means forfeiting the gift game. It raises a GiftForfeit alert, and the dialog is
    /// popped only if the player accepts that alert.
    /// </summary>
    [CommandHandler]
    public void Close()
    {
        DomainEvents.Raise(new AlertEvent { CustomData = new CustomAlertPayload(CustomAlertPayload.AlertType.GiftForfeit, new Dictionary<string, object>() { { "IsGiftGameForfeit", true}, { "IsGiftGameRecipientPlayer", false }}),  
                                                OnAccept = (() =>
                                                {
                                                    CloseDialog();
                                                })
                                         });
    }

    /// <summary>
    /// Flags the buddy manager for gifting-game mode and then shows the buddy picker. The picker's
    /// data is loaded only once while the flag stays set.
    /// </summary>
    [CommandHandler]
    public void CallSelectFriend()
    {
        _selectBudiesManager.IsGiftingGame = true;
        if (!_buddiesLoadedWhileVMActive)
        {
            CommonServiceFactory.GetService<Views>().SelectBuddyGiftDuplicateView.LoadData();
            _buddiesLoadedWhileVMActive = true;
            }
		    CommonServiceFactory.GetService<Views>().SelectBuddyGiftDuplicateView.Transition();
    }

    [CommandHandler]
    public void CallChangeFriend()
    {
		CallSelectFriend();
	}
    
    /// <summary>
    /// Pops this dialog first, then starts the gift game, passing whether "feeling lucky" was
    /// chosen instead of a specific buddy.
    /// </summary>
    [CommandHandler]
    public void StartGiftGame()
    {
        CloseDialog();
        _giftDuplicateManager.StartGiftGame(IsFeelLucky);
    }
    #endregion

	/// <summary>
	/// Clears the flag after the base transition, so the next buddy selection reloads the list.
	/// </summary>
	public override void Transition(Segue segue = null, bool reverseEdge = false)
	{
		base.Transition(segue, reverseEdge);
        _buddiesLoadedWhileVMActive = false;
	}

    public override void TransitionOut( bool reverseEdge = false)
    {
		base.TransitionOut(reverseEdge);
        _buddiesLoadedWhileVMActive = false;
    }

    /// <summary>
    /// Pops the top of the root view stack and resets the buddy-loaded flag, so a later activation
    /// reloads buddies.
    /// </summary>
    public void CloseDialog()
    {
        CommonServiceFactory.GetService<RootViewStack>().Pop();
        _buddiesLoadedWhileVMActive = false;
	}

}
