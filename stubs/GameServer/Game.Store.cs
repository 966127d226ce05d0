// Stands in for the game's server: the routes of the store, commodities and inventory (jobs 58-62).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

namespace GameServer
{
    internal partial class Game
    {
        private void AddStoreRoutes()
        {
            Add<CommodityManifestResponse<DiceCommodityDto>>("GET", NetworkingRoutes.CommodityManifest, false, call => new CommodityManifestResponse<DiceCommodityDto>
            {
                AllCommodities = _catalog.Get<List<DiceCommodityDto>>("store.commodities").ToDictionary(c => c.Key),
                Version = CatalogVersion
            });
            Add<InventoryResponse>("GET", NetworkingRoutes.UpdateInventory, true, call => new InventoryResponse { OwnedItems = new Dictionary<string, UserInventoryLineItemDto>(call.Account.Inventory) });
            Add<InventoryGetResponse>("GET", "inventory", true, Inventory);
            Add<InventoryGetResponse>("POST", NetworkingRoutes.AdjustInventory, true, AdjustInventory);
        }

        // Credits a commodity of the catalog, or debits it with a negative quantity, down to none; answers the inventory.
        private object AdjustInventory(Call call)
        {
            var request = call.Read<CommodityCreditRequest>();
            var inventory = call.Account.Inventory;
            if (request.CommodityKey == null || Commodity(request.CommodityKey) == null)
            {
                return new Error(0, "There is no commodity " + request.CommodityKey, HttpStatusCode.BadRequest);
            }
            UserInventoryLineItemDto item;
            inventory.TryGetValue(request.CommodityKey, out item);
            if ((item == null ? 0 : item.Count) + request.Quantity < 0)
            {
                return Errors.Economy.InsufficientFunds;
            }
            inventory[request.CommodityKey] = new UserInventoryLineItemDto { Count = (item == null ? 0 : item.Count) + request.Quantity, Modified = DateTime.UtcNow };
            return Inventory(call);
        }

        private InventoryGetResponse Inventory(Call call)
        {
            return new InventoryGetResponse
            {
                Items = call.Account.Inventory.Select(i => new InventoryInfo { CommodityKey = i.Key, CategoryKey = Commodity(i.Key).CategoryKey, Quantity = i.Value.Count, ModifiedDate = i.Value.Modified }).ToList()
            };
        }
    

        // The catalog's commodity of that key, or null.
        private DiceCommodityDto Commodity(string key)
        {
            return _catalog.Get<List<DiceCommodityDto>>("store.commodities").FirstOrDefault(c => c.Key == key);
        }
    }
}
