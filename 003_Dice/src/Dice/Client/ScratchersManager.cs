/*
 * Keeps the player's owned scratchers as a shuffled list, one entry per owned unit, plus a map of
 * rewards by scratcher key, and publishes changes through property notifications. UpdateScratchers
 * starts the Refresh coroutine at start and on every inventory item update. The flag lets only one
 * refresh run at a time. Refresh waits for the InventoryManager to load, fetches the scratcher
 * manifest, rebuilds the list from inventory items in the "Scratchers" category, then shuffles it.
 * RedeemScratcher consumes the first entry, through a server redeem request followed by an
 * inventory reload when the scratcher has rewards, or through a local -1 inventory adjustment when
 * it has none.
 */
using System.Collections;
using System.Collections.Generic;
using Dice.Client.Modules.Economy;
using Dice.Client.Modules.Networking;
using RentaFen;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

namespace Dice.Client
{
    [RegisteredSingleton]
    public class ScratchersManager : PropertyNotifyingMonoBehaviour
    {
        /// <summary>
        /// True while a Refresh runs; UpdateScratchers calls made meanwhile are dropped rather than
        /// queued.
        /// </summary>
        bool _isRefreshing;
        /// <summary>
        /// One entry per owned unit, so an item with Quantity 3 appears three times; index 0 is the
        /// current scratcher.
        /// </summary>
        private List<DiceCommodityDto> _scratchers = new List<DiceCommodityDto>();
        /// <summary>
        /// Keyed by commodity key; a key with a null value is a scratcher with no reward, and key
        /// presence alone drives IsScratcher.
        /// </summary>
        private Dictionary<string, InventoryAdjustmentDto> _scratcherRewards = new Dictionary<string, InventoryAdjustmentDto>();

        private void Awake()
        {
            TorneVik.Common.CommonServiceFactory.Register(this);
        }

        private void Start()
        {
            TorneVik.Client.Services.DomainEvents.RegisterDomainEventHandler<InventoryItemUpdatedEvent>(evt => UpdateScratchers());
            UpdateScratchers();
        }

        public void UpdateScratchers()
        {
            if (!_isRefreshing)
            {
                _isRefreshing = true;
                StartCoroutine(Refresh());
            }
        }

        /// <summary>
        /// False for every key until the first manifest response has filled the map.
        /// </summary>
        public bool IsScratcher(string commodityKey)
        {
            return _scratcherRewards.ContainsKey(commodityKey);
        }

        IEnumerator Refresh()
        {
            // Ensure commodity manifest is loaded
            var inventoryManager = TorneVik.Common.CommonServiceFactory.GetService<InventoryManager>();
            // WaitWhile re-evaluates the condition each frame, so this resumes the frame after the
            // inventory reports loaded.
            yield return new WaitWhile(() => !inventoryManager.IsLoaded);

            // Set in the callback whether or not the request succeeded, so a failed request keeps
            // the previous reward map and the refresh still goes on.
            bool hasManifest = false;
            TorneVik.Client.Services.NetworkService.QueueNetworkRequest(
                TorneVik.Common.CommonServiceFactory.GetService<DiceNetworkRequestFactory>()
                .GetScratchersManifest((response) => {
                    if (response != null && response.IsSuccess && response.Data != null)
                    {
                        _scratcherRewards = response.Data.ScratcherInventoryAdjustments;
                        // Need to make sure there are no rewards for "Empty" scratchers (that have no reward)
                        if (!_scratcherRewards.ContainsKey("EmptyScratcher"))
                        {
                            // A null reward makes IsScratcher true for this key while
                            // CurrentScratcherRewards returns null, which sends its redemption
                            // down the local adjustment path.
                            _scratcherRewards.Add("EmptyScratcher", null);
                        }
                    }
                    
                    hasManifest = true;
                }));
            
            yield return new WaitWhile(() => !hasManifest);

            // Get all scratchers
            _scratchers.Clear();
            var manifest = TorneVik.Common.CommonServiceFactory.GetService<TorneVik.Client.Services.CommodityService<DiceCommodityDto>>();
            var inventory = TorneVik.Common.CommonServiceFactory.GetService<TorneVik.Client.Services.InventoryService>().Inventory;
            if (inventory != null)
            {
                foreach (var item in inventory.AllItems.NullSafeEnumerable())
                {
                    var commodity = manifest.CommodityManifest.GetCommodity(item.CommodityKey);
                    // Items with zero quantity, unknown commodities and other categories are
                    // skipped.
                    if (commodity != null && commodity.CategoryKey == "Scratchers" && item.Quantity > 0)
                    {
                        for (int i = 0; i < item.Quantity; ++i)
                        {
                            _scratchers.Add(commodity);
                        }
                    }
                }
            }
            // The shuffle works in place and returns the same list, so the current scratcher is
            // random after each refresh.
            _scratchers = ShuffleScratchers(_scratchers);

            RaisePropertyChanged("NumScratchersOwned");
            RaisePropertyChanged("CurrentScratcher");

            // Cleared only after the list is complete, so an update arriving during the refresh is
            // ignored rather than overlapping.
            _isRefreshing = false;
        }

        public int NumScratchersOwned {
            get {
                return _scratchers.Count;
            }
        }

        public DiceCommodityDto CurrentScratcher {
            get {
                return _scratchers.Count == 0 ? null : _scratchers[0];
            }
        }

        /// <summary>
        /// Null when there is no current scratcher, when its key is missing from the map, or when
        /// the key maps to null.
        /// </summary>
        public InventoryAdjustmentDto CurrentScratcherRewards {
            get {
                InventoryAdjustmentDto rewards = null;
                var scratcher = CurrentScratcher;
                if (scratcher != null)
                {
                    _scratcherRewards.TryGetValue(scratcher.Key, out rewards);
                }
                return rewards;
            }
        }

        public void RedeemScratcher()
        {
            var scratcher = CurrentScratcher;
            if (scratcher != null)
            {
                if (CurrentScratcherRewards != null)
                {
                    TorneVik.Client.Services.NetworkService.QueueNetworkRequest(
                        TorneVik.Common.CommonServiceFactory.GetService<DiceNetworkRequestFactory>()
                        .RedeemScratcher(scratcher.Key, (response) => {
                            // On a failed redeem the entry stays in the list and no notification
                            // is raised.
                            if (response != null && response.IsSuccess)
                            {
                                TorneVik.Client.Services.NetworkService.QueueNetworkRequest(
                                    TorneVik.Common.CommonServiceFactory.GetService<InventoryService>()
                                    .UpdateInventory(
                                        (error) => {
                                            // Removal waits for the inventory reload and runs
                                            // whatever error value the callback receives; only
                                            // NumScratchersOwned is re-notified here.
                                            _scratchers.RemoveAt(0);
                                            RaisePropertyChanged("NumScratchersOwned");
                                        }, NetworkRequestPriority.Immediate));
                            }
                        }));
                }
                else
                {
                    // Without rewards the entry is removed at once without waiting for the server,
                    // and it is removed even when AdjustInventory returns null and nothing is
                    // sent.
                    var request = TorneVik.Common.CommonServiceFactory.GetService<InventoryService>()
                        .AdjustInventory(
                            scratcher.Key,
                            -1,
                            null,
                            null,
                            NetworkRequestPriority.Immediate);

                    if (request != null)
                    {
                        TorneVik.Client.Services.NetworkService.QueueNetworkRequest(request);
                    }
                    _scratchers.RemoveAt(0);
                    RaisePropertyChanged("NumScratchersOwned");
                }
            }
            else
            {
                Debug.LogWarning("Attempted to redeem a scratcher when we either have none or have no Store Listing");
                RaisePropertyChanged("NumScratchersOwned");
            }
        }

        public void PresentScratcher()
        {
            var sceneLoader = TorneVik.Common.CommonServiceFactory.GetService<SceneLoader>();
            // The scratcher is reset before the view is pushed, so it opens unscratched each time.
            sceneLoader.LoadSceneForViewModel<ScratcherViewModel>(
                (scratcherViewModel) => {
                    scratcherViewModel.ResetScratcher();
                    TorneVik.Common.CommonServiceFactory.GetService<RootViewStack>().Push(scratcherViewModel, false, true, true);
                });
        }

        /// <summary>
        /// Fisher-Yates shuffle: with 3 items, i=3 swaps slot 2 with a random slot 0 to 2, then i=2
        /// swaps slot 1 with slot 0 or 1; a null list returns null.
        /// </summary>
        static List<DiceCommodityDto> ShuffleScratchers(List<DiceCommodityDto> list)
        {
            if (list == null)
                return null;

            for (int i = list.Count; i > 1; i--)
            {
                // Pick random element to swap.
                int j = UnityEngine.Random.Range(0, i); // 0 <= j <= i-1
                // Swap.
                var tmp = list[j];
                list[j] = list[i - 1];
                list[i - 1] = tmp;
            }
            return list;
        }
    }
}
