/*
 * Loads storefront and listing data from the server, caches it on disk and serves it to callers,
 * changing what each storefront shows based on the player's purchase counts and owned inventory.
 * Start defines two remote variables and loads the saved purchase counts. It then waits until
 * authentication is ready and the variables have been handled, runs the UpdateStoreListings
 * coroutine once, and runs it again every hour; purchase credits and later variable loads also
 * start it. Each run retries with a growing delay until it gets fresh storefronts or loads the
 * cached copy, then rebuilds the lookup dictionaries and passes every listing to
 * InAppPurchaseManager. GetSkusForStorefront reads those dictionaries and rewrites a storefront's
 * list in place by following fallback listings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dice.Client.Modules.Networking;
using LeanplumSDK;
using UnityEngine;
using UnityEngine.Purchasing;
using TorneVik.Client.Services;
using TorneVik.Common;

namespace Dice.Client
{
    /// <summary>
    /// Registered with CommonServiceFactory in Start so other code can fetch it as a service;
    /// raises StoreFrontProperty whenever listings or purchase counts change so views can re-read
    /// them.
    /// </summary>
    [RegisteredSingleton]
    public class StorefrontsManager : PropertyNotifyingMonoBehaviour
    {
        /// <summary>
        /// Holds the version string of the store data saved on disk, which is sent with each
        /// request; a missing key reads as "none".
        /// </summary>
        private const string CachedStoreVersionPrefsKey = "CachedStoreVersion-v3";

        /// <summary>
        /// Keyed by storefront name and replaced wholesale by each successful load.
        /// </summary>
        private Dictionary<string, StoreFrontMappingDto> _storefrontMappingsByName = new Dictionary<string, StoreFrontMappingDto>();
        /// <summary>
        /// Per-storefront listing lists; GetSkusForStorefront edits these lists in place, so
        /// fallback swaps stay until the next load rebuilds the dictionary.
        /// </summary>
        private Dictionary<string, List<StoreListingSkuDto>> _listingsByStorefront = new Dictionary<string, List<StoreListingSkuDto>>();
        /// <summary>
        /// Each load writes every listing it sees under its name; when two storefronts hold the
        /// same name, the one processed later wins.
        /// </summary>
        private Dictionary<string, StoreListingSkuDto> _listingsByName = new Dictionary<string, StoreListingSkuDto>();

        private Var<string> _storefrontMappingNameVariable;
        private Var<string> _scheduledStorefrontsVariable;

        /// <summary>
        /// _areVariablesReady gates the first fetch in Start; _hasLoaded makes HandleVariables
        /// start a refetch only on calls after its first.
        /// </summary>
        private bool _areVariablesReady;
        private bool _hasLoaded;
        /// <summary>
        /// Set after the first error-level log of the three kinds below, so retries log those
        /// errors once for the lifetime of this component, while warnings still log on every
        /// attempt.
        /// </summary>
        private bool _hasLoggedError;

        private string _storefrontMappingName;
        private string _scheduledStoreFronts;
        /// <summary>
        /// Per-listing purchase counts; replaced by the saved copy if Start loads one, otherwise
        /// this empty state is kept.
        /// </summary>
        private PurchaseState _purchaseState = new PurchaseState();

        /// <summary>
        /// Seconds to wait after a failed attempt; it doubles after each failure up to 60 and lives
        /// in the field, so later runs start from the delay already reached.
        /// </summary>
        private float _storefrontsRetryPeriod = 1.0f;

        public static readonly string StoreFrontProperty = "Storefronts";

        /// <summary>
        /// Runs as a Unity coroutine. Handlers are registered before the wait so purchase credits
        /// and variable loads are caught while the first fetch is pending. HandleVariables runs
        /// directly when the experiments service already has its variables, and otherwise runs from
        /// OnVariablesLoaded.
        /// </summary>
        private IEnumerator Start()
        {
            _storefrontMappingNameVariable = Var.Define("StorefrontMapping", string.Empty);
            _scheduledStorefrontsVariable = Var.Define("ScheduledStoreFronts", string.Empty);
            CommonServiceFactory.Register(this);

            // The load completes asynchronously; a null result leaves the empty state in place.
            LocalStorage.GetObjectAsync<PurchaseState>(PurchaseStateFilename, state =>
            {
                if (state != null)
                {
                    _purchaseState = state;
                }
            });

            DomainEvents.RegisterDomainEventHandler<PurchaseCreditedEvent>(OnPurchaseCreditedEvent);
            Cymetec.CymetecPlatform.Instance.OnVariablesLoaded += () => { HandleVariables(); };
            var experimentsService = Cymetec.CymetecPlatform.Instance.experimentsService;
            if (experimentsService != null && experimentsService.AreVariablesLoaded)
            {
                HandleVariables();
            }

            //wait for conditions to get store fronts
            yield return new WaitWhile(() =>
            {
                return !CommonServiceFactory.GetService<AuthenticationManager>().IsReadyToPlay
                || !_areVariablesReady;
            });

            StartCoroutine(UpdateStoreListings());

            //update every hour
            while (true)
            {
                // Refreshes listings every 3600 seconds for as long as this coroutine runs.
                yield return new  WaitForSeconds(3600);
                StartCoroutine(UpdateStoreListings());
            }
        }

        /// <summary>
        /// Bumps the count for the credited listing and saves it without waiting, then notifies
        /// listeners so GetSkusForStorefront is re-read with the new count, and refetches store
        /// data.
        /// </summary>
        private void OnPurchaseCreditedEvent(PurchaseCreditedEvent evt)
        {
            _purchaseState.IncrementListingPurchased(evt.StoreSkuId);

            LocalStorage.SaveObjectAsync(PurchaseStateFilename, _purchaseState, () => { });
            RaisePropertyChanged(StoreFrontProperty);
            
            StartCoroutine(UpdateStoreListings());
        }

        /// <summary>
        /// Subscribes OnDeepLinkRequestedEvent so store deep links can open the store or buy a
        /// listing.
        /// </summary>
        private void RegisterDeepLinkEvent()
        {
            DomainEvents.RegisterDomainEventHandler<DeepLinkRequestedEvent>(OnDeepLinkRequestedEvent);
        }

        /// <summary>
        /// Loads the scene for StorefrontViewModel and passes context to its Show call; the
        /// deep-link handler passes "BonusRollStore".
        /// </summary>
        public void ShowMainStorefront(string context)
        {
            var sceneLoader = CommonServiceFactory.GetService<SceneLoader>();
            sceneLoader.LoadSceneForViewModel<StorefrontViewModel>(vm => { vm.Show(context); });
        }

        /// <summary>
        /// Copies the current variable values. The first call only marks readiness and leaves the
        /// first fetch to Start; each later call refetches with the new values.
        /// </summary>
        private void HandleVariables()
        {
            _storefrontMappingName = _storefrontMappingNameVariable.Value;
            _scheduledStoreFronts = _scheduledStorefrontsVariable.Value;

            if (_hasLoaded)
            {
                StartCoroutine(UpdateStoreListings());
            }

            _areVariablesReady = _hasLoaded = true;
        }

        /// <summary>
        /// Cache file for the last StoreDto received, paired with the version stored under
        /// CachedStoreVersionPrefsKey.
        /// </summary>
        private string CachedStorefrontsFilename => Path.Combine(IOUtility.PersistentDataPath, "CachedStorefronts-v3.dat");

        /// <summary>
        /// Fetches storefronts until one attempt succeeds. Empty variable values add no override or
        /// targeting list to the request. Each attempt queues a network request and waits for its
        /// callback. After a failure it sleeps with a doubling delay: 1, 2, 4, 8, 16, 32, then 60
        /// seconds.
        /// </summary>
        private IEnumerator UpdateStoreListings()
        {
            var sfVars = new StoreListRequest();
            if (!string.IsNullOrEmpty(_storefrontMappingName))
            {
                sfVars.StoreFrontMappingOverrides = new List<string>() { _storefrontMappingName };
            }

            if (!string.IsNullOrEmpty(_scheduledStoreFronts))
            {
                sfVars.TargetedScheduledStoreFronts = new List<string>() { _scheduledStoreFronts };
            }

            string cachedStoreVersion = PlayerPrefs.GetString(CachedStoreVersionPrefsKey, "none");

            bool success = false;
            while (!success)
            {
                // Cleared by the response callback; the coroutine polls it to wait for the reply.
                bool isRequesting = true;
                var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetStore(cachedStoreVersion, sfVars, response =>
                {
                    isRequesting = false;

                    // Each failure kind is only logged here; the branch below decides how to
                    // react.
                    if (response == null)
                    {
                        Debug.LogWarning("Null response for stores data, will retry...");
                    }
                    else if (response.Error != null)
                    {
                        if (!_hasLoggedError)
                        {
                            Debug.LogError("Error getting stores data, will retry: " + response.Error);
                            _hasLoggedError = true;
                        }
                    }
                    else if (response.Data == null)
                    {
                        if (!_hasLoggedError)
                        {
                            Debug.LogError("Error getting stores data - null data, will retry...");
                            _hasLoggedError = true;
                        }
                    }
                    else if (response.Data.Store == null)
                    {
                        if (!_hasLoggedError)
                        {
                            Debug.LogError("Null Stores in response for stores data, will retry...");
                            _hasLoggedError = true;
                        }
                    }

                    // Only a response with no error and a non-null Store is used; anything else
                    // drops the cached version below.
                    if (response != null && response.Error == null && response.Data != null && response.Data.Store != null)
                    {
                        //save the response if it was successful
                        if (response.Data.Store.StoreFronts != null)
                        {
                            UpdateStoreListings(response.Data.Store.StoreFronts);

                            // The version pref is written in the save callback, so a version is
                            // recorded only after the save of its data has reported back.
                            LocalStorage.SaveObjectAsync(CachedStorefrontsFilename, response.Data.Store, () =>
                            {
                                PlayerPrefs.SetString(CachedStoreVersionPrefsKey, response.Data.Store.Version);
                            });
                            success = true;
                        }
                        else
                        {
                            //if we didnt get any new data (310) - try to load from disk, but if it fails, clear the pref key so we can retry
                            LocalStorage.GetObjectAsync<StoreDto>(CachedStorefrontsFilename, cachedStorefronts =>
                            {
                                // Success is set only if the cached file loads; otherwise the
                                // version is dropped so the next attempt does not send a version
                                // whose file could not be read.
                                if (cachedStorefronts != null)
                                {
                                    UpdateStoreListings(cachedStorefronts.StoreFronts);
                                    success = true;
                                }
                                else
                                {
                                    Debug.LogWarning("Failed to load cached store data from [" + CachedStorefrontsFilename + "] - will request new data...");
                                    PlayerPrefs.DeleteKey(CachedStoreVersionPrefsKey);
                                    cachedStoreVersion = "none";
                                }
                            });
                        }
                    }
                    else
                    {
                        Debug.LogWarning("Failed to get store data - will request again...");
                        // Any failed response drops the cached version so the retry sends "none".
                        PlayerPrefs.DeleteKey(CachedStoreVersionPrefsKey);
                        cachedStoreVersion = "none";
                    }
                });
				
                NetworkService.QueueNetworkRequest(request);

                // Suspends until the callback has cleared isRequesting.
                yield return new WaitWhile(() => isRequesting);

                if (!success)
                {
                    Debug.LogWarning("Failed to download storefronts, will retry...");
                    yield return new WaitForSeconds(_storefrontsRetryPeriod);
                    // Doubles the delay for the next failure and clamps it to 1 through 60, so 32
                    // becomes 60 rather than 64.
                    _storefrontsRetryPeriod = Mathf.Clamp(_storefrontsRetryPeriod * 2, 1.0f, 60.0f);
                }

                // Raised after every attempt, failed or not, so listeners can refresh.
                RaisePropertyChanged(StoreFrontProperty);
            }
        }

        /// <summary>
        /// Rebuilds the lookups from a storefront dictionary, either freshly received or read from
        /// the cache. A storefront whose Listings is null gets no entry, so GetSkusForStorefront
        /// returns an empty result for it. Every listing of every storefront is passed to
        /// InAppPurchaseManager.Initialize.
        /// </summary>
        private void UpdateStoreListings(Dictionary<string, StoreFrontMappingDto> storefronts)
        {
            // Keeps a reference to the given dictionary, not a copy.
            _storefrontMappingsByName = storefronts;

            _listingsByStorefront.Clear();
            var allListings = new List<StoreListingSkuDto>();
            foreach (var name in storefronts.Keys)
            {
                StoreFrontMappingDto mapping = storefronts[name];
                if (mapping.StoreFront.Listings != null)
                {
                    _listingsByStorefront[name] = new List<StoreListingSkuDto>(mapping.StoreFront.Listings.Count);
                    foreach (StoreFrontStoreListingDto listing in mapping.StoreFront.Listings)
                    {
                        _listingsByStorefront[name].Add(listing.StoreListing);
                        _listingsByName[listing.Name] = listing.StoreListing;
                    }
                    allListings.AddRange(_listingsByStorefront[name]);
                }
            }
            CommonServiceFactory.GetService<InAppPurchaseManager>().Initialize(allListings);
        }

        /// <summary>
        /// Searches across all storefronts and returns null for an unknown name.
        /// </summary>
        public StoreListingSkuDto GetListing(string name)
        {
            StoreListingSkuDto listing = null;
            _listingsByName.TryGetValue(name, out listing);
            return listing;
        }

        /// <summary>
        /// Returns null when the storefront is not in the last loaded data.
        /// </summary>
        public StoreFrontMappingDto GetStorefrontMapping(string storefront)
        {
            StoreFrontMappingDto mapping = null;
            _storefrontMappingsByName.TryGetValue(storefront, out mapping);
            return mapping;
        }

        /// <summary>
        /// Returns a storefront's listings after replacing any the player should no longer see with
        /// their fallback listings. A listing is replaced when its integer purchase limit is
        /// reached, or when it credits a VanityDice, VanityFrame or VF commodity that the inventory
        /// already holds. A null fallback removes the listing instead. Passes repeat so fallbacks
        /// are checked too, stopping when a pass changes nothing or after 10 passes. Example: A has
        /// limit 1, was bought once and falls back to B; pass 1 swaps A for B, pass 2 finds nothing
        /// to change and stops.
        /// </summary>
        public IEnumerable<StoreListingSkuDto> GetSkusForStorefront(string storefront)
        {
            List<StoreListingSkuDto> listings;

            if (!_listingsByStorefront.TryGetValue(storefront, out listings))
            {
                return Enumerable.Empty<StoreListingSkuDto>();
            }

            const int fallbackIterationLimit = 10; //arbitrarily chosen, adjust if necessary
            int fallbackIterations = 0;
            bool shouldCheckFallbacks = true;
            while (shouldCheckFallbacks)
            {
                // Collects listing-to-fallback pairs first, because a List cannot be changed while
                // it is being enumerated.
                var fallbackDepth = new Dictionary<StoreListingSkuDto, StoreListingSkuDto>();
                foreach (var listing in listings)
                {
                    if (listing.PurchaseLimitPerCustomer != null)
                    {
                        int limitForListing;
                        // Only an int limit counts, compared with the saved purchase count for the
                        // listing's name.
                        if (listing.PurchaseLimitPerCustomer is int &&
                            _purchaseState.GetNumPurchased(listing.Name) >= (limitForListing = (int)listing.PurchaseLimitPerCustomer))
                        {
                            fallbackDepth[listing] = listing.FallbackListing;
                        }
                    }

                    // Profile image special case - if they already own it, don't show it in stores
                    Inventory inventory = CommonServiceFactory.GetService<InventoryService>().Inventory;
                    // With no inventory loaded, only purchase limits apply.
                    if (inventory != null)
                    {
                        Dictionary<string, InventoryItem> inventoryItems = inventory.ToDictionary();
                        foreach (LineItemAdjustmentDto lineItemAdjustment in listing.Credit.Adjustments.NullSafeEnumerable())
                        {
                            string commodityKey = lineItemAdjustment.CommodityKey;
                            // Substring match, so any key containing these texts counts, but only
                            // keys present in the inventory trigger a fallback.
                            if (commodityKey.Contains("VanityDice") ||
                                commodityKey.Contains("VanityFrame") ||
                                commodityKey.Contains("VF"))
                            {
                                if (inventoryItems.ContainsKey(commodityKey))
                                {
                                    // User already has this inventory item, fall it back.
                                    fallbackDepth[listing] = listing.FallbackListing;
                                }
                            }
                        }
                    }
                }

                // A fallback takes the replaced listing's position, which keeps the storefront
                // order.
                foreach (var fallback in fallbackDepth)
                {
                    if (fallback.Value == null)
                    {
                        listings.Remove(fallback.Key);
                    }
                    else
                    {
                        listings[listings.IndexOf(fallback.Key)] = fallback.Value;
                    }
                }

                // Another pass runs only if this one changed something; on the tenth pass the loop
                // stops even if fallbacks remain.
                shouldCheckFallbacks = fallbackDepth.Count > 0;
                if (++fallbackIterations == fallbackIterationLimit)
                {
                    Debug.LogWarning("Storefront " + storefront + " has fallback depths exceeding limit of " + fallbackIterationLimit + " - giving up and settling for this depth");
                    break;
                }
            }

            return listings.AsEnumerable<StoreListingSkuDto>();
        }

        /// <summary>
        /// Stores the given list itself, so later GetSkusForStorefront calls edit the caller's list
        /// in place; the next load clears and rebuilds this dictionary, which ends the override.
        /// </summary>
        public void OverrideListingsForStorefront(string storefront, List<StoreListingSkuDto> listings)
        {
            _listingsByStorefront[storefront] = listings;
            RaisePropertyChanged(StoreFrontProperty);
        }

        /// <summary>
        /// Clears every purchase count and yields until the save callback runs; run it as a
        /// coroutine to know when the save has finished.
        /// </summary>
        public IEnumerator PurgePurchaseCounts()
        {
            _purchaseState.StoreListingsPurchasedCounts.Clear();

            var isClearing = true;
            LocalStorage.SaveObjectAsync(PurchaseStateFilename, _purchaseState, () =>
            {
                isClearing = false;
            });

            yield return new WaitWhile(() =>
            {
                return isClearing;
            });
        }

        /// <summary>
        /// Shared by Start, OnPurchaseCreditedEvent and PurgePurchaseCounts so all three read and
        /// write the same file.
        /// </summary>
        private string PurchaseStateFilename
        {
            get
            {
                return Path.Combine(IOUtility.PersistentDataPath, "PStates-v1.dat");
            }
        }
		
        /// <summary>
        /// returns listing found in the "DirectSaleOffers" storefront
        /// </summary>
		/// <param name="storeListingName">Name of the storeListing</param>
        public StoreListingSkuDto SaleStoreListingByName(string storeListingName)
        {
            // The match is case-insensitive under the current culture and returns the first hit;
            // the result is null when the storefront is absent or has no match.
            List<StoreListingSkuDto> directSaleStoreListings;
            if (_listingsByStorefront.TryGetValue("DirectSaleOffers", out directSaleStoreListings))
            {
                foreach (var storeListingSkuDto in directSaleStoreListings)
                {
                    if (storeListingSkuDto.Name.Equals(storeListingName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return storeListingSkuDto;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The host must equal "store" exactly, while paths compare case-insensitively; any other
        /// link is ignored. Example: host "store", path "/purchase" and query storelistingname=X
        /// buy listing X from DirectSaleOffers with source "link".
        /// </summary>
        private void OnDeepLinkRequestedEvent(DeepLinkRequestedEvent evt)
        {
            if (evt.Uri.Host == "store" && evt.Uri.AbsolutePath.Equals("/open", StringComparison.CurrentCultureIgnoreCase))
            {
                ShowMainStorefront("BonusRollStore");
            }
            else if (evt.Uri.Host == "store" && evt.Uri.AbsolutePath.Equals("/purchase", StringComparison.CurrentCultureIgnoreCase))
            {
                string storeListingNameValue = null;
                foreach (var kvPair in evt.QueryParameters)
                {
                    // The parameter name matches case-insensitively; only the first match is used,
                    // and its value is unescaped.
                    if (kvPair.Key.Equals("storelistingname", StringComparison.CurrentCultureIgnoreCase))
                    {
                        storeListingNameValue = kvPair.Value;
                        storeListingNameValue = Uri.UnescapeDataString(storeListingNameValue);
                        break;
                    }
                }
                if (storeListingNameValue != null)
                {
                    StoreListingSkuDto fiftyItemListing = SaleStoreListingByName(storeListingNameValue);
                    // An unknown name is ignored without a purchase.
                    if (fiftyItemListing != null)
                    {
                        CommonServiceFactory.GetService<InAppPurchaseManager>().Purchase(fiftyItemListing, "link");
                    }
                }
            }
        }
    }
}
