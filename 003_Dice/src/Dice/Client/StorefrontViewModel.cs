/*
 * Drives a store screen that is either the main storefront, an embedded one or a pushed one. It
 * waits for the in-app purchase manager to initialize and then builds listings from the current
 * storefront's SKUs. It also derives each listing's percent bonus and selects a default entry.
 * OnLoaded registers the view with Views and hooks storefront changes, ad availability, deep links
 * and feature updates. The bindings read _storefront and _listings, so every path sets _storefront
 * before BuildListings runs. Purchases, ad videos and the offerwall go through
 * InAppPurchaseManager and AdsManager.
 */
using System;
using System.Linq;
using Dice.Client.Analytics;
using Dice.Client.Modules.Localization;
using RentaFen;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TorneVik.Client.Services;
using TorneVik.Common;

namespace Dice.Client
{
    public class StorefrontViewModel : ViewModel
    {
		/// <summary>
		/// Set in the inspector, this marks the instance that registers as Views.MainStorefrontView
		/// and handles store deep links. Only this instance loads BonusRollStore under DiceUXV5.
		/// </summary>
		[SerializeField]
		private bool _isMainStorefront;

        /// <summary>
        /// Embedded non-main instances skip registering as Views.StorefrontView.
        /// </summary>
        [SerializeField] private bool _isEmbedded;

        /// <summary>
        /// Storefront key used for SKU lookup, the Title localization key, IsScratchersStore and
        /// purchase and analytics tags. BuildListings may replace it with "BonusRollStore".
        /// </summary>
        private string _storefront;

        private List<StoreListing> _listings = new List<StoreListing>();

        private StoreListingSkuDto _selectedListing;

        /// <summary>
        /// Guards VisitOfferwall against opening a second offerwall. It is cleared only by the
        /// offerwall's close callback.
        /// </summary>
        private bool _isShowingOfferwall;

        /// <summary>
        /// Every store button click is reported with the fixed screen and module "store". The
        /// button name goes in CardType.
        /// </summary>
        private void RaiseStoreButtonAnalytics(string buttonName)
        {
            DomainEvents.Raise(new UXV5AnalyticsEvent
            {
                ScreenType = "store",
                ModuleName = "store",
                CardType = buttonName,
                ActionType = "click"
            });
        }

        /// <summary>
        /// Must run once per instance before the store is used, because every event subscription is
        /// made here.
        /// </summary>
        public void OnLoaded()
        {
			if(_isMainStorefront)
				CommonServiceFactory.GetService<Views>().MainStorefrontView = this;
			else if (!_isEmbedded)
                CommonServiceFactory.GetService<Views>().StorefrontView = this;

            // Rebuilds only while the object is active and a storefront has been chosen, so hidden
            // or never-populated views ignore storefront updates.
            CommonServiceFactory.GetService<StorefrontsManager>().OnPropertyChanged += (propertyName) =>
                 {
                     if (propertyName == StorefrontsManager.StoreFrontProperty && gameObject.activeInHierarchy && _storefront != null)
                     {
                         BuildListings();
                     }
                 };

             // These three bindings depend on AdsManager state, so they are re-read whenever ad
             // availability changes.
             DomainEvents.RegisterDomainEventHandler<AdsAvailabilityChangedEvent>(evt =>
             {
                 RaisePropertyChanged("IsOfferwallAvailable", IsOfferwallAvailable);
                 RaisePropertyChanged("IsIncentivizedVideoAvailable", IsIncentivizedVideoAvailable);
                 RaisePropertyChanged("IsAnyEarningAvailable", IsAnyEarningAvailable);
             });
			
			DomainEvents.RegisterDomainEventHandler<DeepLinkRequestedEvent>(evt =>
			{
		   // store/open asks a parent object for "OpenStore", and store/purchase buys a sale
		   // listing by name. Both act only on the main storefront.
		   if (evt.Uri.Host == "store" && evt.Uri.AbsolutePath.Equals("/open", StringComparison.InvariantCultureIgnoreCase) && _isMainStorefront)
			{
				SendMessageUpwards("OpenStore");
			}
			else if(evt.Uri.Host == "store" && evt.Uri.AbsolutePath.Equals("/purchase", StringComparison.InvariantCultureIgnoreCase) && _isMainStorefront)
			{
				// Only the first storelistingname query key counts, matched case-insensitively.
				// Its value is percent-unescaped, so "Big%20Pack" becomes "Big Pack".
				string listingName = null;
				foreach (var pair in evt.QueryParameters)
				{
					if (pair.Key.Equals("storelistingname", StringComparison.InvariantCultureIgnoreCase))
					{
						listingName = pair.Value;						
						listingName = System.Uri.UnescapeDataString(listingName);
						break;
					}
				}
				
				if (listingName != null)
				{
					// If no sale listing matches the name, the deep link does nothing. A match is
					// purchased with the source tag "link".
					var sku = CommonServiceFactory.GetService<StorefrontsManager>().SaleStoreListingByName(listingName);
					
					if (sku != null)
					{
						CommonServiceFactory.GetService<InAppPurchaseManager>()
							.Purchase(sku, "link");
					}
				}
			}
			});

            // When DiceUXV5 is already on, the main store loads now. Otherwise each later
            // FeaturesUpdatedEvent that finds the feature on starts another load.
            if(_isMainStorefront && Singleton<FeatureService>.Instance.HasFeature("DiceUXV5"))
                MojoApplication.StartApplicationCoroutine(LoadMainStorefrontDeferred());
            else
            {
                DomainEvents.RegisterDomainEventHandler<FeaturesUpdatedEvent>((evt) =>
                {
                    if (_isMainStorefront && Singleton<FeatureService>.Instance.HasFeature("DiceUXV5"))
                         MojoApplication.StartApplicationCoroutine(LoadMainStorefrontDeferred());
                });
            }
        }

        public void PopulateStorefront(string storefront)
        {
            StartCoroutine(PopulateStorefrontDeferred(storefront));
        }

        /// <summary>
        /// The storefront is stored before the wait, so bindings and the StorefrontsManager handler
        /// already see it. The coroutine runs on this component.
        /// </summary>
        IEnumerator PopulateStorefrontDeferred(string storefront)
        {
            _storefront = storefront;

            InAppPurchaseManager iapManager = CommonServiceFactory.GetService<InAppPurchaseManager>();
            // Listings need the purchase manager's SKU data, so building waits, checking once per
            // frame, until it reports initialized.
            yield return new WaitWhile(() => !iapManager.IsInitialized);
            
            BuildListings();
            
            DomainEvents.Raise(new StoreShownEvent
            {
                Storefront = _storefront
            });

            SelectDefaultItem();
        }

        private void BuildListings()
        {
            IEnumerable<StoreListingSkuDto> skus = CommonServiceFactory.GetService<StorefrontsManager>().GetSkusForStorefront(_storefront);

            // A storefront with no SKUs, whether null or empty, falls back to "BonusRollStore".
            // _storefront changes with it, so Title, IsScratchersStore and purchase tags follow
            // the fallback.
            if (skus.NullSafeCount() == 0)
            {
                _storefront = "BonusRollStore";
                skus = CommonServiceFactory.GetService<StorefrontsManager>().GetSkusForStorefront(_storefront);
            }

            // The old list is replaced, not merged, so listings removed from the storefront
            // disappear after a rebuild.
            _listings = skus.Select(l => new StoreListing(l)).ToList();

			StoreListing lowestCostPerBonusRollListing = null;
            // OrdinalIndex numbers listings 0, 1, 2 and so on in SKU order.
            int nextOrdinalIndex = 0;
            foreach(var listing in _listings)
            {
                listing.OrdinalIndex = nextOrdinalIndex++;
				
				if(listing.CostPerBonusRoll != null)
				{
					// The kept listing is the one with the largest CostPerBonusRoll, and the
					// earliest one wins on ties. Listings with no cost are skipped.
					if(lowestCostPerBonusRollListing == null)
					{
						lowestCostPerBonusRollListing = listing;
					}
					else if(listing.CostPerBonusRoll > lowestCostPerBonusRollListing.CostPerBonusRoll)
					{
						lowestCostPerBonusRollListing = listing;
					}
				}
			}
			
			// if there was a valid value for lowestCostPerBonusRollListing, then we can calculate the percent bonus values
			if(lowestCostPerBonusRollListing != null)
			{
				// out of each listing, find the one with the highest cost per bonus roll (most expensive), this will be the "0% bonus" listing
				foreach(var listing in _listings)
				{
					// we can calculate it if the cost per bonus roll property has a value
					if(listing.CostPerBonusRoll != null)
					{
						// this will go between -1.00 (can't happen as the most expensive will be used as the match to 0%) and infinity
						// knowing that the ideal bonus percentages will be 0, 5, 10, 15, 20, 25, 30, 35, ... (5 intervals) and that all the listing bonus percentages could
						// potentially be choosen from such a list of values this means that the calculated value can be rounded into the intervals that we expect.
						// the rounded result will then have the "raw" calculated value * 100 in order to establish the 5% intervals.
						listing.PercentBonus = Mathf.Floor((lowestCostPerBonusRollListing.CostPerBonusRoll.Value * 100) / listing.CostPerBonusRoll.Value) / 100 - 1;
					}
				}
			}
			
			// Bindings refresh only after ordinals and bonuses are set, so views never see a
			// half-built list.
			RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// Used for the DiceUXV5 main store. It raises bindings once before the wait so the
        /// BonusRollStore title shows at once, then raises them again with the built listings.
        /// </summary>
        private IEnumerator LoadMainStorefrontDeferred()
        {
            _storefront = "BonusRollStore";
            RaiseAllPropertiesChanged();

            InAppPurchaseManager iapManager = CommonServiceFactory.GetService<InAppPurchaseManager>();
            yield return new WaitWhile(() => !iapManager.IsInitialized);

            BuildListings();
            RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// The coroutine runs on MojoApplication.Instance rather than this component, so it starts
        /// even while this view's object is inactive.
        /// </summary>
        public void Show(string storefront)
        {
            _storefront = storefront;
            MojoApplication.Instance.StartCoroutine(ShowDeferred());
        }

        IEnumerator ShowDeferred()
        {
            InAppPurchaseManager iapManager = CommonServiceFactory.GetService<InAppPurchaseManager>();
            yield return new WaitWhile(() => !iapManager.IsInitialized);

            BuildListings();
            // The view is pushed only after listings are built, and StoreShownEvent follows the
            // push.
            CommonServiceFactory.GetService<RootViewStack>().Push(this, !_isMainStorefront, true);
            
            DomainEvents.Raise(new StoreShownEvent
            {
                Storefront = _storefront
            });
        }

        public override void HandleSegueComplete()
        {
            base.HandleSegueComplete();

            if (gameObject.activeInHierarchy)
            {
                SelectDefaultItem();
            }
        }

        void SelectDefaultItem()
        {
            // A configured index past the last listing resets to 0. An index of 3 with two
            // listings becomes 0, and with no listings any index of 0 or more becomes 0.
            int index = CommonServiceFactory.GetService<ConfigManager>().IapInitialSelectedIndex;
            if (index > _listings.Count - 1)
            {
                index = 0;
            }
            // Broadcast to this object and its children. Having no receiver is allowed, so an
            // empty store does not log an error.
            BroadcastMessage("SelectEntryIndex", index, SendMessageOptions.DontRequireReceiver);
        }

        #region Binding Properties

        public string Title
        {
            get
            {
                // The key depends on the storefront, for example "StorefrontTitleBonusRollStore",
                // and the literal "Title" is the fallback.
                return LocalizationManager.GetString("StorefrontTitle" + _storefront, "Title", "Shown as the title text in the heading of the " + _storefront + " storefront");
            }
        }

        public IEnumerable<StoreListing> Listings
        {
            get
            {
                return _listings;
            }
        }

        public void SelectListing(StoreListingSkuDto listing)
        {
            _selectedListing = listing;
        }

        /// <summary>
        /// Clears the selection only if this exact listing is the selected one, so deselecting a
        /// stale entry leaves a newer selection intact.
        /// </summary>
        public void DeselectCommodity(StoreListingSkuDto listing)
        {
            if (_selectedListing == listing)
                _selectedListing = null;
        }

        public void Dismiss()
        {
            CommonServiceFactory.GetService<RootViewStack>().Pop(null);
        }

        public void OpenScratchers()
        {
            CommonServiceFactory.GetService<ScratchersManager>().PresentScratcher();
        }

        /// <summary>
        /// Does nothing without a selection. The purchase is tagged with the current storefront
        /// key.
        /// </summary>
        public void BuySelectedListing()
        {
            if (_selectedListing != null)
            {
                RaiseStoreButtonAnalytics("buy_button");
                CommonServiceFactory.GetService<InAppPurchaseManager>().Purchase(_selectedListing, _storefront);
            }
        }

        public bool ShowScratcherVideoButton
        {
            // The scratcher video button needs both a bonus-roll incentivized ad and the
            // "ScratchersStore" storefront.
            get { return IsIncentivizedVideoAvailable && IsScratchersStore; }
        }

        public bool IsIncentivizedVideoAvailable
        {
            get { return CommonServiceFactory.GetService<AdsManager>().IsIncentivizedAdAvailable(IncentivizedVideoContext.BonusRoll); }
        }

        public bool IsOfferwallAvailable
        {
            get { return CommonServiceFactory.GetService<AdsManager>().IsOfferwallAvailable; }
        }

        public bool IsAnyEarningAvailable
        {
            get { return IsIncentivizedVideoAvailable || IsOfferwallAvailable; }
        }

        public bool IsScratchersStore
        {
            get
            {
                return _storefront == "ScratchersStore";
            }
        }

        public bool ShowScratcherIcon
        {
            get { return AppConfig.AreScratchersEnabled; }
        }

        public bool IsShowingOfferwall
        {
            get { return _isShowingOfferwall; }
        }

        #endregion

        public void WatchVideo()
        {
            RaiseStoreButtonAnalytics("watch_ad_button");
            CommonServiceFactory.GetService<AdsManager>().ShowIncentivizedAd(IncentivizedVideoContext.BonusRoll, null);
        }

        public void WatchScratcherVideo()
        {
            CommonServiceFactory.GetService<AdsManager>().ShowIncentivizedAd(IncentivizedVideoContext.Scratcher, null);
        }

        public void VisitOfferwall()
        {
            var adsManager = CommonServiceFactory.GetService<AdsManager>();
            var audioManager = CommonServiceFactory.GetService<AudioManager>();

            // Opens only when AdsManager reports the offerwall available and none is already
            // showing.
            if (adsManager.IsOfferwallAvailable && !_isShowingOfferwall)
            {
                CommonServiceFactory.GetService<AdsManager>().HideBanner();
                // The flag is set before BannerAdsAvailabilityChangedEvent is raised, so handlers
                // of that event already see the offerwall as showing.
                _isShowingOfferwall = true;
                DomainEvents.Raise(new BannerAdsAvailabilityChangedEvent());
                if (!string.IsNullOrEmpty(audioManager.DefaultBackgroundStreamingSound))
                {
                    audioManager.FadeOutStreaming(audioManager.DefaultBackgroundStreamingSound);
                }
                RaiseStoreButtonAnalytics("earn_free_button");
                // The close callback reverses each step: it clears the flag, shows the banner,
                // raises the banner event and fades the background stream back in.
                CommonServiceFactory.GetService<AdsManager>().ShowOfferwall(() =>
                    {
                        _isShowingOfferwall = false;
                        CommonServiceFactory.GetService<AdsManager>().ShowBanner();
                        DomainEvents.Raise(new BannerAdsAvailabilityChangedEvent());
                        audioManager.FadeInStreaming(audioManager.DefaultBackgroundStreamingSound);
                    });
            }
        }
    }
}
