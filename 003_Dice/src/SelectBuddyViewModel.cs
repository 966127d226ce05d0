/*
 * Serves as the base view model for buddy-selection screens. Awake resolves PlayerInfoManager and
 * the shared SelectBuddiesChallengeManager. It then subscribes three handlers that copy
 * BuddySelected, IsFeelLucky and IsGiftingGame from the manager into local fields and re-raise
 * them for binding. Subclasses override UpdateList, OnLoaded and NavigateBack and maintain the
 * protected _searchTerm. LoadData sets the player frame to the default sprite.
 */
using UnityEngine;
using RentaFen;
using Dice.Client;
using TorneVik.Dice.Common;
using TorneVik.Common;
using TorneVik.Dice.Common.GiftingGame;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.UI;
using Dice;

public class SelectBuddyViewModel : ViewModel
{
    private PlayerInfoManager _playerInfoManager;
    /// <summary>
    /// Shared with the cell view models, which write BuddySelected, IsFeelLucky and picture fields
    /// on it.
    /// </summary>
    protected SelectBuddiesChallengeManager _selectBuddiesChallengeManager;

    private Sprite _playerVanityFrame;
    private bool _isGiftingGame;
    private bool _buddySelected;
    private bool _isFeelLucky;
    protected string _searchTerm = string.Empty;

    public SelectBuddyViewModel()
    {

    }

    public Sprite PlayerVanityFrame
    {
        get { return _playerVanityFrame; }
    }

    public Sprite PlayerPicture
    {
        get { return _playerInfoManager.SmallProfilePicture; }
    }

    public bool IsGiftingGame
    {
        get { return _isGiftingGame; }
        set { _isGiftingGame = value; }
    }

    public bool HasEnteredSearchTerm
    {
        get 
        {
            // Reading this property also writes to the manager: a null or empty term stores false,
            // and "a" stores true.
            _selectBuddiesChallengeManager.HasEnteredSearchTerm = (_searchTerm ?? string.Empty).Length > 0; 
            return _selectBuddiesChallengeManager.HasEnteredSearchTerm;
        }
    }

    public bool ActivateCheckButton
    {
        // The check button is enabled once a term is typed or a buddy is picked.
        get { return HasEnteredSearchTerm || BuddySelected; }
    }

    public bool BuddySelected
    {
        get { return _buddySelected; }
        set { _buddySelected = value; }
    }

    public bool IsFeelLucky
    {
        get { return _isFeelLucky; }
        set{ _isFeelLucky = value; }
    }

    protected virtual void Awake()
    {
        _playerInfoManager = CommonServiceFactory.GetService<PlayerInfoManager>();
        _selectBuddiesChallengeManager = CommonServiceFactory.GetService<SelectBuddiesChallengeManager>();

        // Each handler ignores every property name except the one it mirrors.
        _selectBuddiesChallengeManager.OnPropertyChanged += (propertyName) =>
        {
            if(propertyName=="BuddySelected")
            {
                BuddySelected = _selectBuddiesChallengeManager.BuddySelected;
                RaisePropertyChanged("BuddySelected", BuddySelected);
            }
        };

        _selectBuddiesChallengeManager.OnPropertyChanged += (propertyName) =>
        {
            if(propertyName=="IsFeelLucky")
            {
                IsFeelLucky = _selectBuddiesChallengeManager.IsFeelLucky;
                RaisePropertyChanged("IsFeelLucky", IsFeelLucky);
            }
        };

        _selectBuddiesChallengeManager.OnPropertyChanged += (propertyName) =>
        {
            if(propertyName=="IsGiftingGame")
            {
                IsGiftingGame = _selectBuddiesChallengeManager.IsGiftingGame;
                RaisePropertyChanged("IsGiftingGame", IsGiftingGame);
            }
        };
    }

    public virtual void OnLoaded()
    {
    }

    public virtual void LoadData()
    {
        GetVanityFrame();
    }

    protected virtual void UpdateList(string filter = null)
    {
    }

    protected void GetVanityFrame()
    {
        // Sets the static default frame sprite, then notifies bindings.
        _playerVanityFrame = CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
        RaisePropertyChanged("PlayerVanityFrame", PlayerVanityFrame);
    }

	public virtual void NavigateBack()
	{        
		// Raises the trigger, tells the duplicate-gift challenge view it is being returned to,
		// then pops the root view stack.
		RaiseTrigger("NavigateBack", null);
        CommonServiceFactory.GetService<Views>().RChallengeGiftDuplicateViewModel.OnComingBack();
        CommonServiceFactory.GetService<RootViewStack>().Pop();
	}
}
