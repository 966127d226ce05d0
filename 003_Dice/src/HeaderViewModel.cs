/*
 * Feeds the top header bar: inventory counts, back navigation, badges for awards and unclaimed
 * rewards, a rotating sale banner, Google Play entries and an overflow menu. Awake registers the
 * instance with CommonServiceFactory. Start subscribes to domain events and to property changes on
 * the awards, storefront and event managers; each handler re-raises the header properties it
 * affects. Start also runs coroutines that wait for inventory, storefronts and login before
 * raising their values. The navigation actions ignore taps while the current view is transitioning
 * and then push views onto the RootViewStack. The sale banner is one coroutine loop, which
 * _isUpdateSaleTimingRunning limits to a single instance.
 */
using System;
using System.Collections;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using Dice.Client;
using Dice.Client.Analytics;
using Dice.Client.Modules.UI;
using Dice.Client.Modules.Localization;

public class HeaderViewModel : RentaFen.ViewModel
{
    /// <summary>
    /// Gates the stats, awards and inbox buttons and the sale banner, and, unless the DiceUXV5
    /// feature is on, the Google Play entries as well.
    /// </summary>
    [SerializeField] public bool _isOnMainMenu = false;
    private bool _canNavigateBack = false;
    /// <summary>
    /// Serves twice: as the seconds "SPECIAL OFFER" stays up, and, truncated to int, as the number
    /// of one-second countdown updates that follow.
    /// </summary>
    [SerializeField] private float _saleBannerRotationSeconds = 6;

    private InventoryService _inventoryService;
    private AwardsManager _awardsManager;
    private StorefrontsManager _storefrontsManager;
    private EventManager _eventManager;
    private bool _isUpdateSaleTimingRunning;
    /// <summary>
    /// Mapping for "BonusRollStore"; it stays null until UpdateSaleProperties runs, and while it is
    /// null no sale counts as running.
    /// </summary>
    private StoreFrontMappingDto _mainBonusRollStorefront;
    private bool _isOverflowMenuVisible = false;
    private AvatarViewModel _avatarGroup;

    /// <summary>
    /// Typed as object because it holds either a plain string or a FadeTextOptional that carries a
    /// fade flag.
    /// </summary>
    private object _saleBannerText = string.Empty;

    private void Awake()
    {
        CommonServiceFactory.Register<HeaderViewModel>(this);
    }

    protected override void Start()
    {
        base.Start();

        DomainEvents.RegisterDomainEventHandler<RootViewChangedEvent>(evt =>
        {
            // Depth 1 is the root view alone, so back navigation turns on only at depth 2 or more.
            _canNavigateBack = evt.NewDepth > 1;
            RaisePropertyChanged("CanNavigateBack", CanNavigateBack);
        });

        DomainEvents.RegisterDomainEventHandler<InventoryItemUpdatedEvent>(evt =>
        {
            RefreshHeaderInventory();
        });

        StartCoroutine(RegisterInventory());

        DomainEvents.RegisterDomainEventHandler<UserLoggedInEvent>(evt =>
        {
            RaisePropertyChanged("OfferGooglePlayLogin", OfferGooglePlayLogin);
            RaisePropertyChanged("OfferGooglePlayLeaderboard", OfferGooglePlayLeaderboard);
        });

        _awardsManager = CommonServiceFactory.GetService<AwardsManager>();
        _awardsManager.OnPropertyChanged += (propertyName) =>
        {
            if (propertyName == "Awards")
            {
                RaisePropertyChanged("AwardsCount", AwardsCount);
                RaisePropertyChanged("HasAwards", HasAwards);

                // Unity refuses to start a coroutine on an inactive component, so the avatar is
                // refreshed only while this one is active.
                if (isActiveAndEnabled)
                {
                    StartCoroutine(SetupAvatar());
                }
            }
        };

        _storefrontsManager = CommonServiceFactory.GetService<StorefrontsManager>();
        _storefrontsManager.OnPropertyChanged += (propertyName) =>
        {
            if (propertyName == StorefrontsManager.StoreFrontProperty)
            {
                UpdateSaleProperties();
            }
        };

        // EventManager events subscribe
        _eventManager = CommonServiceFactory.GetService<EventManager>();
        _eventManager.OnPropertyChanged += (propertyName) =>
        {
            if((propertyName == "Rewards") || (propertyName == "SeenUnclaimedRewards"))
            {
                RaisePropertyChanged("ShouldShowUnclaimedRewardsBadge", ShouldShowUnclaimedRewardsBadge);
                RaisePropertyChanged("UnclaimedRewardsCount", UnclaimedRewardsCount);
            }
        };

        DomainEvents.RegisterDomainEventHandler<DeepLinkRequestedEvent>(evt =>
        {
            // Secret deep link "game/inbox" brings you to the inbox
            if (evt.Uri.Host == "game" && evt.Uri.AbsolutePath.Equals("/inbox", System.StringComparison.InvariantCultureIgnoreCase))
            {
                // Waits until an InboxViewModel is available before pushing it, so a deep link
                // that arrives early is deferred rather than lost.
                ServiceUtility.WaitForService<InboxViewModel>((inboxView) =>
                {
                    CommonServiceFactory.GetService<RootViewStack>().Push(inboxView);
                });
            }

            // Secret deep link "game/gifts" shows the gift menu
            if (evt.Uri.Host == "game" && evt.Uri.AbsolutePath.Equals("/gifts", System.StringComparison.InvariantCultureIgnoreCase))
            {
                ShowGifts();
            }
        });

        // These coroutines fill in values that depend on services or on login state that may not
        // be ready when Start runs.
        StartCoroutine(UpdateSalePropertiesDeferred());
        StartCoroutine(UpdateGoogleLoginDeferred());
        StartCoroutine(SetupAvatar());

        // Raises the initial values so bindings are correct before any event or manager change
        // arrives.
        RaisePropertyChanged("OfferGooglePlayLogin", OfferGooglePlayLogin);
        RaisePropertyChanged("OfferGooglePlayLeaderboard", OfferGooglePlayLeaderboard);
        RaisePropertyChanged("ShowAwardsButton", ShowAwardsButton);
        RaisePropertyChanged("ShowStatsButton", ShowStatsButton);
        RaisePropertyChanged("AwardsCount", AwardsCount);
        RaisePropertyChanged("HasAwards", HasAwards);
        RaisePropertyChanged("ShowSaleBanner", ShowSaleBanner);
        RaisePropertyChanged("SaleBannerText", SaleBannerText);

        DomainEvents.RegisterDomainEventHandler<SocialAuthChangedEvent>(evt =>
        {
            RaisePropertyChanged("OfferGooglePlayLogin", OfferGooglePlayLogin);
            RaisePropertyChanged("OfferGooglePlayLeaderboard", OfferGooglePlayLeaderboard);
        });
    }
	
	private IEnumerator SetupAvatar(){
        yield return new WaitWhile(() => !Singleton<UserService>.Instance.IsLoggedIn); // wait until user is logged in, then get user avatar
        _avatarGroup = GetComponentInChildren<AvatarViewModel>();
        if (_avatarGroup != null){
            // Converts the logged-in device user into the player DTO that
            // AvatarViewModel.SetPlayer takes.
            var compatibleUser = DataTransferObjectShims.DeviceUserInfoToPlayerDto(Singleton<UserService>.Instance.User);
            _avatarGroup.SetPlayer(compatibleUser);
        }
    }
    
    private IEnumerator UpdateSalePropertiesDeferred()
    {
        // Waits until StorefrontsManager is registered, then computes the sale state once; later
        // changes come through the OnPropertyChanged handler.
        yield return new WaitUntil(() => CommonServiceFactory.ServiceExists<StorefrontsManager>());
        UpdateSaleProperties();
    }

    private IEnumerator UpdateGoogleLoginDeferred()
    {
        AuthenticationManager authManager = CommonServiceFactory.GetService<AuthenticationManager>();
        // Resumes once IsReadyToPlay is false, then re-raises both Google Play properties.
        yield return new WaitUntil(() => !authManager.IsReadyToPlay);
        RaisePropertyChanged("OfferGooglePlayLogin", OfferGooglePlayLogin);
        RaisePropertyChanged("OfferGooglePlayLeaderboard", OfferGooglePlayLeaderboard);
    }

    public bool ShowStatsButton
    {
        get { return _isOnMainMenu; }
    }

    public bool ShowAwardsButton
    {
        get { return _isOnMainMenu; }
    }

    public bool ShowInboxButton
    {
        get { return _isOnMainMenu; }
    }

    public bool CurrentViewTransitioning
    {
        get
        {
            // Each header action checks this, so taps during a segue are ignored instead of
            // stacking pushes or pops.
            return CommonServiceFactory.GetService<RootViewStack>().Current.IsTransitioning;
        }
    }

    public IEnumerator RegisterInventory()
    {
        // Waits one frame before the lookup, then polls once a second until Inventory is non-null;
        // only then are the counts raised.
        yield return null;
        _inventoryService = CommonServiceFactory.GetService<InventoryService>();
        while (_inventoryService.Inventory == null)
        {
            yield return new WaitForSeconds(1);
        }
        RefreshHeaderInventory();
    }

    public bool CanNavigateBack
    {
        get { return _canNavigateBack; }
    }

    public void NavigateBack()
    {
        if (!CurrentViewTransitioning)
        {
            RaiseTrigger("HeaderButton");
            CommonServiceFactory.GetService<RootViewStack>().Pop();
        }
    }

    public void ShowStats()
    {
        if (!CurrentViewTransitioning)
        {
            ServiceUtility.WaitForService<StatsHeaderViewModel>((statsView) =>
            {
                RaiseTrigger("HeaderButton");
                statsView.SetStatsSettings(false, true, null, null, 0, false, true);
                CommonServiceFactory.GetService<RootViewStack>().Push(statsView);
            });
        }
    }

    public void ShowAwards()
    {
        if (!CurrentViewTransitioning)
        {
            AwardsMenuViewModel.WaitUntilAwardMenuIsReady((awardsView) =>
            {
                RaiseTrigger("HeaderButton");
                awardsView.OpenAwardsMenu();
                CommonServiceFactory.GetService<RootViewStack>().Push(awardsView);
            });
        }
    }

    public void ShowInbox()
    {
        if (!CurrentViewTransitioning)
        {
            ServiceUtility.WaitForService<InboxViewModel>((inboxView) =>
            {
                RaiseTrigger("HeaderButton");
                CommonServiceFactory.GetService<RootViewStack>().Push(inboxView);
            });
        }
    }

    // from awards to dice menu
    public void ShowAwardsDice()
    {
        if (!CurrentViewTransitioning)
        {
            AwardsMenuViewModel.WaitUntilAwardMenuIsReady((awardsView) =>
            {
                RaiseTrigger("HeaderButton");
                awardsView.OpenDiceMenu(true);
                CommonServiceFactory.GetService<RootViewStack>().Push(awardsView);
            });
        }
    }

    // Used by the Awards button in the Top Header bar
    public bool HasAwards
    {
        get
        {
            if (_awardsManager == null)
            {
                _awardsManager = CommonServiceFactory.GetService<AwardsManager>();
            }
            // True when at least one award is ready for completion; the manager is fetched lazily
            // because a binding may read this before Start has set the field.
            return _awardsManager.CountReadyForCompletion() > 0;
        }
    }

    // Used by the Awards button in the Top Header bar
    public string AwardsCount
    {
        get
        {
            if (_awardsManager == null)
            {
                _awardsManager = CommonServiceFactory.GetService<AwardsManager>();
            }
            return _awardsManager.CountReadyForCompletion().ToString();
        }
    }

    // Used in status bar to determine if we should show the New Rewards badge
    public bool ShouldShowUnclaimedRewardsBadge
    {
        get
        {
            if (_eventManager == null)
            {
                _eventManager = CommonServiceFactory.GetService<EventManager>();
            }
            return _eventManager.ShouldShowUnclaimedRewardsBadge;
        }
    }

	// Used to display unclaimed rewards count in the status bar
	public int UnclaimedRewardsCount
    {
        get
        {
            if (_eventManager == null)
            {
                _eventManager = CommonServiceFactory.GetService<EventManager>();
            }
            return _eventManager.UnclaimedTournamentLobbyRewardCount;
        }
    }

    public bool ShowOverflowMenuButton
    {
        get
        {
            return true;
        }
    }



    public void ShowOverflowMenu()
    {
        if (!CurrentViewTransitioning)
        {          
            // The setter decides which trigger plays; this method only flips the state.
            IsOverflowMenuVisible = !IsOverflowMenuVisible;
        }
    }

    public bool IsOverflowMenuVisible
    {
        get
        {
            return _isOverflowMenuVisible;
        }
        set
        {
            // Animation triggers fire only on a real change, but the property is raised on every
            // assignment, including false to false.
            if(_isOverflowMenuVisible != value)
            {
                if (value)
                {
                    RaiseTrigger("OverflowMenuIn");
                }
                else
                {
                    RaiseTrigger("OverflowMenuOut");
                }
            }
            
            _isOverflowMenuVisible = value;
            RaisePropertyChanged("IsOverflowMenuVisible", _isOverflowMenuVisible);
        }
    }

    public void ShowStore()
    {
        if (!CurrentViewTransitioning)
        {
            RaiseTrigger("HeaderButton");
            // Asks parent objects to handle "OpenStore"; the header does not open the store
            // itself.
            SendMessageUpwards("OpenStore");
        }
    }


	public int BonusRolls {
		get {
			int amount = 0;
			// Returns 0 until RegisterInventory has found a loaded inventory.
			if(_inventoryService != null && _inventoryService.Inventory != null) {
				amount = _inventoryService.Inventory.GetQuantity ("BonusRoll");
			}
			return amount;
		}
	}

	public int Diamonds {
		get {
			int amount = 0;
			if(_inventoryService != null && _inventoryService.Inventory != null) {
				amount = _inventoryService.Inventory.GetQuantity ("DiamondDice");
			}
			return amount;
		}
	}

    public Sprite BonusRollsImage
    {
        get
        {
            return CommonServiceFactory.GetService<StaticImages>().BonusRollsImageSprite;
        }
    }

    public Sprite DiamondsImage {
        get {
            return CommonServiceFactory.GetService<StaticImages>().DiamondsImageSprite;
        }
    }

    public void RefreshHeaderInventory()
    {
        RaisePropertyChanged("BonusRolls", BonusRolls);
        RaisePropertyChanged("Diamonds", Diamonds);
    }

    public string SaleTimeRemaining
    {
        get
        {
            if (_storefrontsManager == null)
            {
                _storefrontsManager = CommonServiceFactory.GetService<StorefrontsManager>();
            }

			if (IsSaleRunning)
			{
				// EndDate can be null, so the difference is nullable and is cast back to TimeSpan;
				// IsSaleRunning has already made sure a value is present. For example, an end at
				// 14:00 with server time 13:30 gives 30 minutes for FriendlyText.
				TimeSpan ts = (TimeSpan) (_mainBonusRollStorefront.EndDate - NetworkService.ApproximateServerTime);
				return ts.FriendlyText();
			}
			return string.Empty;
        }
    }

	public bool ShowSaleBanner
    {
        get
        {
			return _isOnMainMenu && IsSaleRunning;
        }
    }

	public bool ShowScratchersOption
	{
		get
		{
			return false;
		}
	}

    

	IEnumerator UpdateSaleTiming()
	{
        bool fadeText = true;
        
		// With 6 rotation seconds, each cycle shows "SPECIAL OFFER" for 6 s and then 6 countdown
		// updates, one per second. Only the first update, where i is 0, fades in, so a full cycle
		// lasts 12 s and the loop checks for sale end once per cycle.
		while (IsSaleRunning)
		{
            _saleBannerText = LocalizationManager.GetString("SpecialOffer", "SPECIAL OFFER", "This text is displayed when there is a sale in the store");
            RaisePropertyChanged("SaleBannerText", SaleBannerText);
			yield return new WaitForSeconds(_saleBannerRotationSeconds);

			for(int i = 0; i < (int)_saleBannerRotationSeconds; i++ )
			{
                fadeText = i == 0 ? true : false;
                _saleBannerText = new RentaFen.TextMeshProFadeBinding.FadeTextOptional(SaleTimeRemaining, fadeText);
                RaisePropertyChanged("SaleBannerText", SaleBannerText);

				yield return new WaitForSeconds(1);
			}
		}
        
        // After the sale ends, SaleBannerText resolves to empty and ShowSaleBanner to false;
        // clearing the flag lets a later sale start a new loop.
        RaisePropertyChanged("SaleBannerText", _saleBannerText);
        RaisePropertyChanged("ShowSaleBanner", ShowSaleBanner);
        _isUpdateSaleTimingRunning = false;
	}

    private void UpdateSaleProperties()
    {
        // Re-reads the mapping on every storefront change, then starts the loop only if none is
        // running, a sale is active and the component is active.
        _mainBonusRollStorefront = _storefrontsManager.GetStorefrontMapping("BonusRollStore");
        if (! _isUpdateSaleTimingRunning && IsSaleRunning && isActiveAndEnabled)
        {
            StartCoroutine(UpdateSaleTiming());
            _isUpdateSaleTimingRunning = true;
        }

        // In the case that we are already showing the sale banner, we need to raise some property changes
        // in order to update the state of the binding. We can't use StateBinding because that binds via MonoBehaviour.enabled,
        // and we need to start a coroutine.
        RaisePropertyChanged("SaleBannerText", _saleBannerText);
        RaisePropertyChanged("ShowSaleBanner", ShowSaleBanner);
    }

    public object SaleBannerText
    {
        get
        {
            // Returns empty whenever no sale is running, even if _saleBannerText still holds text
            // from an earlier sale.
            return IsSaleRunning ? _saleBannerText : string.Empty;
        }
    }

    private bool IsSaleRunning
    {
	    get
	    {
		    // A sale is running only if a mapping exists, its EndDate has a value and that date is
		    // later than the approximate server time.
		    return (_mainBonusRollStorefront != null && _mainBonusRollStorefront.EndDate is DateTime && _mainBonusRollStorefront.EndDate > NetworkService.ApproximateServerTime);
	    }
    }

	public string BonusRollsMainHeaderLabel
	{
		get {
			// The label is blank while the sale banner is showing.
			return ShowSaleBanner ? string.Empty : LocalizationManager.GetString("BonusRollsMainHeaderLabel", "Get More", "The label of the bonus rolls button in the main menu header");
		}
	}

	public bool OfferGooglePlayLogin
	{
		get {
		    // The login entry and the leaderboard entry differ only in the login test, so at most
		    // one of the two is offered at a time.
		    return (Singleton<FeatureService>.Instance.HasFeature("DiceUXV5") || _isOnMainMenu) && !CommonServiceFactory.GetService<GoogleAuthManager>().IsLoggedIn;
        }
	}

	public bool OfferGooglePlayLeaderboard
	{
		get {
		    return (Singleton<FeatureService>.Instance.HasFeature("DiceUXV5") || _isOnMainMenu) && CommonServiceFactory.GetService<GoogleAuthManager>().IsLoggedIn;
        }
	}

	public void ShowLeaderboard()
	{
	    if (!CurrentViewTransitioning)
	    {
	        // Native leaderboards cannot open in the editor, so an alert is raised there instead.
	        if (Application.isEditor)
	        {
	            DomainEvents.Raise(new AlertEvent {Title = "Sorry!", Message = "Can't show native leaderboards from the editor"});
            }
            else if (CommonServiceFactory.GetService<GoogleAuthManager>().IsLoggedIn)
            {
                GoogleLeaderboardService.ShowLeaderboard();
            }
            else
            {
                Debug.LogWarning("Attempt to show leaderboard but not logged in");
            }
        }
	}

    public void LoginGooglePlay()
    {
        GoogleAuthManager.LoginGooglePlay();
    }

    public void ShowNewGame()
    {
        if (!CurrentViewTransitioning)
        {
            IsOverflowMenuVisible = false;
            NewGameOverlayViewModel view = CommonServiceFactory.GetService<Views>().NewGameOverlayView;
            if (view != null)
            {
                view.InvokedFrom = typeof(HeaderViewModel).Name;
                CommonServiceFactory.GetService<RootViewStack>().Push(view, true /*alreadyTransitioning*/);

                RaiseTrigger("SettingsButtonClickSFX");
            }
        }
    }

    public void ShowGifts()
    {
        if (!CurrentViewTransitioning)
        {
            IsOverflowMenuVisible = false;
            ServiceUtility.WaitForService<AidViewModel>((aidsView) =>
            {
                CommonServiceFactory.GetService<RootViewStack>().Push(aidsView);
                RaiseTrigger("SettingsButtonClickSFX");
            });
        }
    }

    public void ShowSettings()
	{
		if (!CurrentViewTransitioning)
		{
		    IsOverflowMenuVisible = false;
            // Settings open only for a logged-in user; the settings scene is loaded first, and its
            // view model is pushed from the callback.
            if (CommonServiceFactory.GetService<UserService>().IsLoggedIn)
            {
                CommonServiceFactory.GetService<SceneLoader>().LoadSceneForViewModel<SettingsViewModel>(settingsViewModel =>
                    {
                        CommonServiceFactory.GetService<RootViewStack>().Push(settingsViewModel);
                        RaiseTrigger("SettingsButtonClickSFX");
                    }
                );
            }
		}
	}

    public void OpenScratchers()
    {
        // Unlike the other overflow actions, this one does not check CurrentViewTransitioning.
        IsOverflowMenuVisible = false;
        CommonServiceFactory.GetService<ScratchersManager>().PresentScratcher();
        RaiseTrigger("SettingsButtonClickSFX");
    }

    public void ShowHelp()
    {
        // The menu is closed even when a transition blocks the help screen.
        IsOverflowMenuVisible = false;
        if (!CurrentViewTransitioning)
        {
            HelpshiftManager.ShowHelp();
            RaiseTrigger("SettingsButtonClickSFX");
        }
    }

    public void DismissOverflowMenu()
    {
        IsOverflowMenuVisible = false;
    }
}
