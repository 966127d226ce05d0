/*
 * Builds the collected, locked and featured lists of vanity items for one serialized item type and
 * exposes them for binding. Enabling the object runs OnShown, which starts LoadItems. LoadItems
 * waits for VanityItemManager to finish loading, then restarts RefreshAllProperties, which waits
 * for the inventory, fills the lists and raises every property change. For dice, the locked and
 * featured lists come from the VanityDiceStore storefront instead of the manager, and storefront
 * or map changes trigger a rebuild. OpenDetailedView passes the collected and locked items to the
 * shared VanityOverlayViewModel and pushes it.
 */
using RentaFen;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Dice.Client;
using Dice.Client.Modules.Economy;
using TorneVik.Client.Services;
using TorneVik.Common;
using Dice.Client.Modules.DownloadableContent;

public class VanityCollectionViewModel : ViewModel
{
	[SerializeField]
	protected VanityItem.VanityItemType _vanityItemType;

	protected VanityItemManager _vanityItemManager;

	protected bool _hasPulledDataFromItemManager;

	protected List<VanityItem> _featuredVanityItems;
	protected List<VanityItem> _collectedVanityItems;
	protected List<VanityItem> _lockedVanityItems;

    /// <summary>
    /// Set once the overlay object has been toggled in LoadItems; stays false, so the toggle is
    /// retried, while no overlay service is found.
    /// </summary>
    private bool _hasRegisteredHandlers;

    /// <summary>
    /// Passed by reference to StartOrRestartCoroutine from LoadItems and the VanityMaps handler,
    /// which share this one refresh handle.
    /// </summary>
    public Coroutine RefreshCoroutine;

    /// <summary>
    /// Set by the root view transition callbacks; OpenDetailedView does nothing while it is false.
    /// </summary>
    private bool _isUserInView;
    /// <summary>
    /// Guards LoadItems against overlapping runs. It is cleared in OnDisable so the next enable can
    /// load again even if the previous run never reached its end.
    /// </summary>
    private bool _isLoadingItems;
    private bool _isRefreshing;
	public bool IsRefreshing
	{
		get{ return _isRefreshing; }
		set{ _isRefreshing = value; }
	}

    protected virtual void OnLoaded()
    {
        // Register this view model as the primary service of its kind
        CommonServiceFactory.Register(this);
    }

    protected override void Start()
    {
        base.Start();



        // These two subscriptions are made only for dice, because only dice take their locked and
        // featured lists from the storefront.
        if (_vanityItemType == VanityItem.VanityItemType.VanityDice)
        {
            //keep this so that we get a heads up if storefronts are updated, which should be the same time our VanityMaps are updated.
            CommonServiceFactory.GetService<StorefrontsManager>().OnPropertyChanged += (property) =>
            {
                if (property == StorefrontsManager.StoreFrontProperty)
                {
                    PullLatestStoreLockedDice();
                    RaisePropertyChanged("LockedItems", LockedItems);
                }
            };

            CommonServiceFactory.GetService<VanityItemManager>().OnPropertyChanged += (property) =>
            {
                // A VanityMaps change rebuilds every list, not just the locked one.
                if (property == "VanityMaps")
                {
                    this.StartOrRestartCoroutine(ref RefreshCoroutine, RefreshAllProperties());
                }
            };
        }

        _vanityItemManager = CommonServiceFactory.GetService<VanityItemManager>();
        // This handler is added for every item type. It re-raises the bound lists without
        // rebuilding them.
        _vanityItemManager.OnPropertyChanged += (propertyName) =>
        {
            if (propertyName == "FeaturedDice")
            {
                RaisePropertyChanged("CollectedItems", CollectedItems);
                RaisePropertyChanged("LockedItems", LockedItems);
            }
        };
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        OnShown();
    }

    private void OnDisable()
    {
        _isLoadingItems = false;
    }

    private void OnShown()
    {
        if (_vanityItemManager == null)
        {
            _vanityItemManager = CommonServiceFactory.GetService<VanityItemManager>();
        }

        StartCoroutine(LoadItems());
    }

    protected IEnumerator LoadItems()
    {
        if (!_isLoadingItems)
        {
            _isLoadingItems = true;
            // Defers the rest of the load by one frame.
            yield return null;
            if (!_hasRegisteredHandlers)
            {
                VanityOverlayViewModel overlayVM = CommonServiceFactory.GetService<VanityOverlayViewModel>();
                if (overlayVM != null)
                {
                    // Switching the overlay's object on and then off gives it one activation pass
                    // while it stays hidden.
                    overlayVM.gameObject.SetActive(true);
                    overlayVM.gameObject.SetActive(false);
                    _hasRegisteredHandlers = true;
                }
            }

            // Polls each frame until the manager reports that its items have finished loading.
            yield return new WaitWhile(() => !_vanityItemManager.HasFinishedLoadingItems);

            this.StartOrRestartCoroutine(ref RefreshCoroutine, RefreshAllProperties());

            _isLoadingItems = false;
        }


    }

    public IEnumerator RefreshAllProperties()
    {
        if (_vanityItemManager != null)
        {
            IsRefreshing = true;
            InventoryManager inventoryManager = CommonServiceFactory.GetService<InventoryManager>();
            // The lists are read only after the inventory has loaded, because unlocked items are
            // fetched after this wait.
            yield return new WaitWhile(() => !inventoryManager.IsLoaded);
            // ToList gives this view model its own list, which VanityItemPurchased then edits in
            // place.
            _collectedVanityItems = _vanityItemManager.GetUnlockedVanityItemsList(_vanityItemType.ToString()).ToList();

            if (_vanityItemType == VanityItem.VanityItemType.VanityDice)
            {
                PullLatestStoreLockedDice();
            }
            else
            {
                _lockedVanityItems = _vanityItemManager.GetLockedVanityItemsList(_vanityItemType.ToString());
                // Sorting a bool in descending order puts Facebook items (true) first; the stable
                // sort keeps the order of the rest.
                _lockedVanityItems = _lockedVanityItems.OrderByDescending(x => x.IsFacebook).ToList();
            }

        }

        //raise all property changed events.
        RaisePropertyChanged(null, null);
        IsRefreshing = false;
    }

    /// <summary>
    /// Informs collection VMs that item has been purchased and they need to jostle their data around.
    /// </summary>
    /// <param name="item"></param>
    public void VanityItemPurchased(VanityItem item)
    {
        if (_collectedVanityItems.Count == 0)
        {
            _collectedVanityItems.Add(item); //if there are no other collected items, then this will take the place of the plus card."
        }
        else //otherwise, the item will be placed before the plus card.
        {
            // Example: with collected items [a, b, plus], Count - 1 is 2, so the list becomes [a,
            // b, item, plus].
            _collectedVanityItems.Insert(_collectedVanityItems.Count - 1, item);
        }

        _lockedVanityItems.Remove(item);

        RaiseAllPropertiesChanged();

        // StartCoroutine cannot start on an inactive object, so the achievement map is updated
        // only while this one is active.
        if (this.isActiveAndEnabled)
        {
            StartCoroutine(_vanityItemManager.UpdateAchievementMap());
        }
    }
    private void PullLatestStoreLockedDice()
    {
        DownloadableContentManager dlcManager = CommonServiceFactory.GetService<DownloadableContentManager>();
        StorefrontsManager storeManager = CommonServiceFactory.GetService<StorefrontsManager>();
        // The list is rebuilt from scratch on each call; the Facebook die, when the manager lists
        // it as locked, always comes first.
        _lockedVanityItems = new List<VanityItem>();
        VanityItem fbVanityItem;
        _vanityItemManager.GetLockedVanityItems(_vanityItemType.ToString()).TryGetValue(VanityItemManager.FacebookVanityDiceCommodityKey, out fbVanityItem);

        if (fbVanityItem != null)
        {
            _lockedVanityItems.Add(fbVanityItem);
        }

        // Each store SKU is wrapped as a StorefrontVanityDie and kept only if it is unpurchased,
        // valid, and either a classic dice or frame key or present in the downloadable content
        // manifest.
        List<VanityItem> items = storeManager.GetSkusForStorefront("VanityDiceStore")
            .Select(item => new StorefrontVanityDie(item))
            .Where(item => !item.Purchased && item.Valid && (item.CommodityKey == VanityItemManager.ClassicVanityDiceCommodityKey || item.CommodityKey == VanityItemManager.ClassicVanityFrameCommodityKey || dlcManager.HasContentManifestItem(item.CommodityKey))).Cast<VanityItem>().ToList();
        if (items != null)
        {
            _lockedVanityItems.AddRange(items);
        }

        // Uses the same filter but keys on IsFeaturedItem instead of on being unpurchased, so
        // featured items may include purchased ones.
        _featuredVanityItems = storeManager.GetSkusForStorefront("VanityDiceStore")
            .Select(item => new StorefrontVanityDie(item))
            .Where(item => item.IsFeaturedItem && item.Valid && (item.CommodityKey == VanityItemManager.ClassicVanityDiceCommodityKey || item.CommodityKey == VanityItemManager.ClassicVanityFrameCommodityKey || dlcManager.HasContentManifestItem(item.CommodityKey))).Cast<VanityItem>().ToList();
    }


    // public properties.
    public IEnumerable<VanityItem> FeaturedItems
    {
        get { return _featuredVanityItems.NullSafeEnumerable(); }
    }

    public IEnumerable<VanityItem> CollectedItems
    {
        get { return _collectedVanityItems.NullSafeEnumerable(); }
    }

	public IEnumerable<VanityItem> LockedItems
	{
		// Yields nothing until the collected list has been built by a refresh.
		get { return _collectedVanityItems != null ? _lockedVanityItems.NullSafeEnumerable() : Enumerable.Empty<VanityItem>(); }
	}

    public VanityItem EquippedItem
    {
        get
        {
            // Returns null until the manager has finished loading, so bindings must handle a
            // missing equipped item.
            if (_vanityItemManager != null && _vanityItemManager.HasFinishedLoadingItems)
            {
                return _vanityItemManager.GetEquippedVanityItem(_vanityItemType.ToString());
            }
            else
            {
                return null;
            }
        }
    }

    public void OnRootViewWillTransitionOut()
    {
        _isUserInView = false;
    }

    public void OnRootViewWillTransitionIn()
    {
        _isUserInView = true;

        // OnShown starts coroutines, which need an active object, so an inactive one waits for its
        // own OnEnable.
        if (gameObject.activeInHierarchy)
        {
            OnShown();
        }
    }

    public void OpenDetailedView(object messageValue)
    {
        // Ignored while the view is out of focus or the overlay is already on top, which prevents
        // a second push.
        if (_isUserInView && !(CommonServiceFactory.GetService<RootViewStack>().Current is VanityOverlayViewModel))
        {
            // Collected items come before locked ones; the overlay finds the clicked item's page
            // by its position in this combined list.
            List<VanityItem> itemsToShow = new List<VanityItem>();
            itemsToShow.AddRange(_collectedVanityItems);
            itemsToShow.AddRange(LockedItems);

            VanityOverlayData overlayData = new VanityOverlayData(itemsToShow, (VanityItem)messageValue);

            var overlayVM = CommonServiceFactory.GetService<VanityOverlayViewModel>();
            // Data is set before the push, so the overlay's starting cell is ready when the
            // transition begins.
            overlayVM.SetData(overlayData);

            CommonServiceFactory.GetService<RootViewStack>().Push(CommonServiceFactory.GetService<VanityOverlayViewModel>(), true, true);
        }
	}

    private IEnumerator PushOverlayVMDeferred()
    {
		// Waits for the end of two frames before pushing the overlay.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();

        // By the time we're here our overlayVM should be enabled and have its SetData done to it
        CommonServiceFactory.GetService<RootViewStack>().Push(CommonServiceFactory.GetService<VanityOverlayViewModel>(), true, true);
	}
}
