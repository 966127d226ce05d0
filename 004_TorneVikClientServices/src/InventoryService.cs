/*
 * Keeps the player's inventory in the disk cache and in step with the server. A local adjustment
 * changes one item at once and raises an item event. Server responses replace the whole inventory
 * through UpdateInventory, which uses each request's send time to drop replies older than the last
 * one applied. AdjustInventory and UpdateInventory return their requests without queuing them.
 * Every replacement goes through the private Inventory setter, which compares old and new items,
 * raises item events, and then raises an inventory event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    public class InventoryService
    {
        public InventoryService()
        {
        }

        /// <summary>
        /// Send time of the last applied server inventory. It starts at DateTime.MinValue, so the
        /// first reply is accepted.
        /// </summary>
        private DateTime LastRequestTime { get; set; }

        public Inventory Inventory
        {
            // No field backs this property; every read goes to DiskBasedCache.
            get { return DiskBasedCache.Get<Inventory>(CacheKeys.InventoryKey); }
            private set
            {
                // Taken before the cache write, because CreateInventoryDictionary reads through
                // this property; after the write, the same call returns the new items.
                var currentInventory = CreateInventoryDictionary();

                DiskBasedCache.Set(CacheKeys.InventoryKey, value);

                if (value != null)
                {
                    var newInventory = CreateInventoryDictionary();
                    foreach (var inventory in newInventory)
                    {
                        InventoryItem currentItem = null;
                        if (currentInventory != null)
                        {
                            currentInventory.TryGetValue(inventory.Key, out currentItem);
                        }

                        // Raises item events only for new keys and changed quantities, with a
                        // previous quantity of 0 for new keys. Keys missing from the new inventory
                        // raise no item event. Example: old gold 5 and new gold 8 plus gems 2
                        // raise gold (previous 5) and gems (previous 0).
                        if ((currentItem == null) || (currentItem.Quantity != inventory.Value.Quantity))
                        {
                            InventoryItemUpdate(inventory.Value, currentItem == null ? 0 : currentItem.Quantity, true);
                        }
                    }
                }

                // Raised on every set, even when the new value is null or nothing changed.
                DomainEvents.Raise(new InventoryUpdatedEvent());
            }
        }

        protected static void InventoryItemUpdate(InventoryItem inventoryItem, int previousQuantity, bool entireInventoryUpdated = false)
        {
            DomainEvents.Raise(new InventoryItemUpdatedEvent(inventoryItem, previousQuantity, entireInventoryUpdated));
        }

        private Dictionary<string, InventoryItem> CreateInventoryDictionary()
        {
            var inv = Inventory;
            return inv != null ? inv.ToDictionary() : null;
        }

        public Error AdjustInventoryLocally(string commodityKey, int quantity)
        {
            // Zero is a no-op that reports success.
            if (quantity == 0)
                return null;

            var item = Inventory.Get(commodityKey);
            if (item == null)
                item = Inventory.Create(commodityKey);

            // Overdraw check: with 3 held, -5 returns InsufficientFunds and changes nothing, while
            // -3 leaves 0.
            if (quantity < 0 && Math.Abs(quantity) > item.Quantity)
                return Errors.Economy.InsufficientFunds;

            var oldValue = item.Quantity;

            item.Quantity += quantity;

            // Raised with entireInventoryUpdated false, before the cache write; LastRequestTime is
            // not touched.
            InventoryItemUpdate(item, oldValue);
            DiskBasedCache.Set(CacheKeys.InventoryKey, Inventory);

            return null;
        }

        public NetworkRequest AdjustInventory(List<KeyValuePair<string, int>> commodityKeyAndQuantityPairs, Action<Error> onComplete)
        {
            // Nothing is sent for a null or empty list, but the callback still receives a null
            // error.
            if (commodityKeyAndQuantityPairs == null || commodityKeyAndQuantityPairs.Count == 0)
            {
                onComplete?.Invoke(null);
                return null;
            }

            NetworkRequest lastRequest = null;
            Error responseError = null;

            for (var i = 0; i < commodityKeyAndQuantityPairs.Count; i++)
            {
                var commodityKey = commodityKeyAndQuantityPairs[i].Key;
                var quantity = commodityKeyAndQuantityPairs[i].Value;

                var priority = NetworkRequestPriority.High;

                Action<Error> action;
                // Earlier requests only record the first error they see. The last request is sent
                // at low priority and reports that first error, or else its own, so onComplete is
                // called from the last callback only. Example: with three pairs where the second
                // fails with E before the third returns, onComplete receives E.
                if (i < commodityKeyAndQuantityPairs.Count - 1)
                {
                    action = error => responseError = responseError ?? error;
                }
                else
                {
                    priority = NetworkRequestPriority.Low;
                    action = error => onComplete?.Invoke(responseError ?? error);
                }

                // All but the final request in the batch are flagged as part of a batch.
                lastRequest = AdjustInventory(commodityKey, quantity, LedgerEntryType.Unknown, ReferenceType.Game, action, lastRequest, priority, priority != NetworkRequestPriority.Low);
            }

            // Each request depends on the one before it through dependsOnRequest, forming a chain;
            // the last request is returned unqueued.
            return lastRequest;
        }

        public NetworkRequest AdjustInventory(string commodityKey, int quantity, Action<Error> onComplete = null, NetworkRequest dependsOnRequest = null, NetworkRequestPriority priority = NetworkRequestPriority.High, bool partOfInventoryBatch = false)
        {
            // Fills in LedgerEntryType.Unknown and ReferenceType.Game.
            return AdjustInventory(commodityKey, quantity, LedgerEntryType.Unknown, ReferenceType.Game, onComplete, dependsOnRequest, priority, false);
        }

        public NetworkRequest AdjustInventory(string commodityKey, int quantity, LedgerEntryType entryType, ReferenceType referenceType, Action<Error> onComplete = null, NetworkRequest dependsOnRequest = null, NetworkRequestPriority priority = NetworkRequestPriority.High, bool partOfInventoryBatch = false)
        {
            if(quantity == 0)
            {
                onComplete?.Invoke(null);
                return null;
            }

            // With no callback, the change is applied locally first. If that fails, for example on
            // an overdraw, nothing is sent and null is returned.
            if(onComplete == null)
            {
                var error = AdjustInventoryLocally(commodityKey, quantity);
                if (error != null)
                {
                    onComplete?.Invoke(error);
                    return null;
                }
            }

            // The transaction id is a fresh GUID in 32 hex digits without hyphens, and the memo
            // depends on the sign of quantity. The current user's Id is read, so a user must be
            // present.
            var request = new CommodityCreditRequest
            {
                UserId = Singleton<UserService>.Instance.User.Id,
                CommodityKey = commodityKey,
                Quantity = quantity,
                LedgerEntryType = (LedgerEntryTypeDto)entryType,
                ReferenceType = referenceType,
                ItemType = InventoryItemType.Basic,
                TransactionId = Guid.NewGuid().ToString("N"),
                Memo = quantity > 0 ? "In game bonus" : "In game use"
            };

            // Captured before sending, so UpdateInventory can discard this reply if a later-sent
            // request's result was already applied.
            var requestTime = DateTime.UtcNow;
            var netRequest = CommonServiceFactory.GetService<NetworkRequestFactory>().AdjustInventory(request, response =>
            {
                if (response == null)
                {
                    Debug.LogError("Null response to AdjustInventory");
                }
                else if (onComplete == null && !response.IsSuccess || !partOfInventoryBatch)
                {
                    // Reached when the request is not part of a batch, or when it has no callback
                    // and failed, because && binds before ||. A response with data replaces the
                    // inventory with its items; otherwise a full fetch is queued, and it updates
                    // the inventory through its own path.
                    if (response.Data != null)
                    {
                        var inventory = new Inventory(response.Data.Items);
                        UpdateInventory(inventory, requestTime);
                    }
                    else
                    {
                        NetworkService.QueueNetworkRequest(UpdateInventory(error => { }, NetworkRequestPriority.High));
                    }
                }

                // A null response reaches the callback as SerializationError.
                onComplete?.Invoke(response == null ? Errors.General.SerializationError : response.Error);
            }, priority);

            // Stays null when the request is not chained.
            netRequest.DependsOn = dependsOnRequest;
            return netRequest;
        }

        public NetworkRequest UpdateInventory(Action<Error> onComplete, NetworkRequestPriority priority = NetworkRequestPriority.High)
        {
            var requestTime = DateTime.UtcNow;
            var netRequest = CommonServiceFactory.GetService<NetworkRequestFactory>().UpdateInventory(response =>
            {
                // The inventory is replaced only on success with data. The callback gets
                // response.Error either way, or SerializationError for a null response.
                if (response != null && response.Data != null && response.IsSuccess)
                {
                    var inventory = new Inventory(response.Data);
                    UpdateInventory(inventory, requestTime);
                }
                if (response == null)
                {
                    onComplete?.Invoke(Errors.General.SerializationError);
                }
                else
                {
                    onComplete?.Invoke(response.Error);
                }
            }, priority);

            return netRequest;
        }

        public void UpdateInventory(Inventory updatedInventory, DateTime? requestTime = null)
        {
            if (requestTime == null)
                requestTime = DateTime.UtcNow;

            // A null inventory is ignored, and so is one whose request was sent before the last
            // applied one; equal times are accepted. Example: A is sent at 10:00 and B at 10:01;
            // if B's reply is applied first, A's later reply is dropped.
            if ((updatedInventory == null) || (LastRequestTime.ToUniversalTime() > requestTime.Value.ToUniversalTime()))
                return;

            // The setter raises the item and inventory events; LastRequestTime moves only after
            // that.
            Inventory = updatedInventory;
            LastRequestTime = requestTime.Value;
        }
        public NetworkRequest UpdateAllPossibleInventory(Action<Error> onComplete, NetworkRequestPriority priority = NetworkRequestPriority.High)
        {
            var requestTime = DateTime.UtcNow;

            var netRequest = CommonServiceFactory.GetService<NetworkRequestFactory>().AllPossibleInventory(response =>
            {
                // A null response is reported as a serialization error.
                if ((response != null) && (response.Data != null) && (LastRequestTime < requestTime))
                {
                    // Applied whenever data is present and this request was sent strictly after
                    // the last applied one. It goes through the setter, so events are raised.
                    Inventory = response.Data.Inventory;
                    LastRequestTime = requestTime;
                }
                onComplete?.Invoke(response == null ? Errors.General.SerializationError : response.Error);
            }, priority);

            // Unlike AdjustInventory and UpdateInventory, this method queues its own request
            // before returning it.
            NetworkService.QueueNetworkRequest(netRequest);

            return netRequest;
        }
    }
}
