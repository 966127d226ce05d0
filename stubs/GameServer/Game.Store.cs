// Stands in for the game's server: the routes of the store, commodities and inventory, videos, scratchers and vanity
// items. Store listings, storefronts, scratcher prize tables and video rewards are the catalog's
// ("store"); purchases, redemptions, prizes and equipped items are computed from the requests and kept per account.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.Json;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

namespace GameServer
{
    // What the store keeps of an account.
    internal partial class Account
    {
        // The equipped vanity item of each domain ("VanityDice", "VanityFrames"); none means the classic one.
        public readonly Dictionary<string, string> VanityItems = new Dictionary<string, string>();
        // The prizes of the cards of each scratcher type, in the order they are played; null for a losing card.
        public readonly Dictionary<string, List<InventoryAdjustmentDto>> ScratcherPrizes = new Dictionary<string, List<InventoryAdjustmentDto>>();
        // The store orders already credited, and how many times each listing was bought.
        public readonly HashSet<string> Orders = new HashSet<string>();
        public readonly Dictionary<string, int> Purchases = new Dictionary<string, int>();
        // Videos redeemed today, by kind ("bonus-rolls", "scratchers").
        public readonly Dictionary<string, int> Videos = new Dictionary<string, int>();
        public DateTime VideosDay;
    }

    internal partial class Game
    {
        private const string RealMoney = "USP";
        private static readonly string[] VanityDomains = { "VanityDice", "VanityFrames" };
        private readonly Random _draws = new Random();

        private void AddStoreRoutes()
        {
            Add<CommodityManifestResponse<DiceCommodityDto>>("GET", NetworkingRoutes.CommodityManifest, false, call => new CommodityManifestResponse<DiceCommodityDto>
            {
                AllCommodities = _catalog.Get<List<DiceCommodityDto>>("store.commodities").ToDictionary(c => c.Key),
                Version = CatalogVersion
            });
            Add<CommoditiesResponse>("GET", "commodities", true, Commodities);
            Add<InventoryResponse>("GET", NetworkingRoutes.UpdateInventory, true, call => new InventoryResponse { OwnedItems = new Dictionary<string, UserInventoryLineItemDto>(call.Account.Inventory) });
            Add<InventoryGetResponse>("GET", "inventory", true, Inventory);
            Add<InventoryGetResponse>("POST", NetworkingRoutes.AdjustInventory, true, AdjustInventory);

            Add<StoreResponseDto>("GET", "store", true, Store);
            Add<PurchaseResponse>("POST", "store/purchase", true, Purchase);
            Add<PurchaseResponse>("POST", "store/internal/purchase", true, PurchaseInternal);
            Add<InventoryTransactionResponse>("POST", "offerwall/redeem/video-incentives/{kind}", true, RedeemVideo);
            Add<ScratcherManifestResponse>("GET", "scratchers/manifest", true, ScratchersManifest);
            Add<RedeemScratcherResponse>("POST", "scratchers/redeem/{key}", true, RedeemScratcher);
            Add<EquippedVanityItems>("GET", "me/vanity-items", true, call => Equipped(call.Account));
            Add<EquippedVanityItems>("PUT", "me/vanity-items/{domain}", true, Equip);
            Add<EquippedVanityItems>("DELETE", "me/vanity-items/{domain}", true, Unequip);
        }

        // Credits a commodity of the catalog, or debits it with a negative quantity, down to none; answers the inventory.
        // A scratcher card taken away is a losing one (the client takes away only those), or else the last of its type.
        private object AdjustInventory(Call call)
        {
            var request = call.Read<CommodityCreditRequest>();
            if (request.CommodityKey == null || Commodity(request.CommodityKey) == null)
            {
                return new Error(0, "There is no commodity " + request.CommodityKey, HttpStatusCode.BadRequest);
            }
            if (Count(call.Account, request.CommodityKey) + request.Quantity < 0)
            {
                return Errors.Economy.InsufficientFunds;
            }
            var prizes = Scratchers().ContainsKey(request.CommodityKey) ? Prizes(call.Account, request.CommodityKey, Count(call.Account, request.CommodityKey)) : null;
            for (var card = request.Quantity; card < 0 && prizes != null; card++)
            {
                prizes.RemoveAt(prizes.Contains(null) ? prizes.IndexOf(null) : prizes.Count - 1);
            }
            Adjust(call.Account, request.CommodityKey, request.Quantity);
            return Inventory(call);
        }

        // The whole inventory, or what is held of one category (?commodityCategoryKey=VanityDice).
        private InventoryGetResponse Inventory(Call call)
        {
            string category;
            call.Query.TryGetValue("commodityCategoryKey", out category);
            return new InventoryGetResponse
            {
                Items = call.Account.Inventory
                    .Select(i => new { Item = i, Commodity = Commodity(i.Key) })
                    .Where(i => string.IsNullOrEmpty(category) || (i.Commodity.CategoryKey == category && i.Item.Value.Count > 0))
                    .Select(i => new InventoryInfo { CommodityKey = i.Item.Key, CategoryKey = i.Commodity.CategoryKey, CommodityName = i.Commodity.Name, Quantity = i.Item.Value.Count, ModifiedDate = i.Item.Value.Modified })
                    .ToList()
            };
        }

        // The catalog's commodities, or those of the categories named (?commodityCategoryKeys=VanityDice).
        private object Commodities(Call call)
        {
            string categories;
            call.Query.TryGetValue("commodityCategoryKeys", out categories);
            var wanted = string.IsNullOrEmpty(categories) ? null : categories.Split(',');
            return new CommoditiesResponse
            {
                Commodities = _catalog.Get<List<DiceCommodityDto>>("store.commodities")
                    .Where(c => wanted == null || wanted.Contains(c.CategoryKey))
                    .Select(c => new BasicCommodityInfo { CommodityKey = c.Key, CategoryKey = c.CategoryKey, CommodityName = c.Name, IsConsumable = !VanityDomains.Contains(c.CategoryKey) })
                    .ToList()
            };
        }

        // The storefronts shown now, each listing filled in from the catalog's listings. The version names the catalog
        // and the storefronts shown, so a client that has them gets no storefronts back and keeps its own.
        private object Store(Call call)
        {
            var listings = _catalog.Get<List<StoreListingSkuDto>>("store.listings").ToDictionary(l => l.Name);
            var now = DateTime.UtcNow;
            var storefronts = _catalog.Get<Dictionary<string, StoreFrontMappingDto>>("store.storefronts")
                .Where(s => (s.Value.StartDate == null || s.Value.StartDate <= now) && (s.Value.EndDate == null || now < s.Value.EndDate))
                .ToDictionary(s => s.Key, s => s.Value);
            foreach (var storefront in storefronts.Values)
            {
                foreach (var entry in storefront.StoreFront.Listings)
                {
                    entry.StoreListing = listings[entry.Name];
                }
            }
            var version = CatalogVersion + ":" + string.Join(",", storefronts.Keys.OrderBy(k => k));
            string known;
            call.Query.TryGetValue("version", out known);
            return new StoreResponseDto { Store = new StoreDto { Version = version, StoreFronts = known == version ? null : storefronts } };
        }

        // A purchase with real money: the store's receipt names the listing's product and an order not credited before.
        private object Purchase(Call call)
        {
            var request = call.Read<PurchaseRequest>();
            var listing = Listing(request.StoreListingName);
            if (listing == null || listing.IapSku == null)
            {
                return new Error(0, "There is no store listing " + request.StoreListingName, HttpStatusCode.NotFound);
            }
            string order = null, product = null;
            try
            {
                var receipt = JsonDocument.Parse(request.StoreReceiptData ?? "").RootElement;
                order = receipt.GetProperty("orderId").GetString();
                product = receipt.GetProperty("productId").GetString();
            }
            catch (Exception)
            {
            }
            if (order == null || product != listing.IapSku || string.IsNullOrEmpty(request.StoreReceiptSignature))
            {
                return new Error(0, "The receipt is not one for " + listing.IapSku, HttpStatusCode.BadRequest);
            }
            if (call.Account.Orders.Contains(order))
            {
                return new Error(0, "The order " + order + " was credited already", HttpStatusCode.Conflict);
            }
            var limit = Limit(call.Account, listing);
            if (limit != null)
            {
                return limit;
            }
            call.Account.Orders.Add(order);
            return Buy(call.Account, listing);
        }

        // A purchase paid from the inventory (stars, diamonds ...), of a listing that real money doesn't pay for.
        private object PurchaseInternal(Call call)
        {
            var request = call.Read<PurchaseRequest>();
            var listing = Listing(request.StoreListingName);
            if (listing == null || Lines(listing.Debit).Any(d => d.CommodityKey == RealMoney))
            {
                return new Error(0, "There is no store listing " + request.StoreListingName + " to buy with the inventory", HttpStatusCode.NotFound);
            }
            if (Lines(listing.Credit).Any(c => VanityDomains.Contains(Commodity(c.CommodityKey).CategoryKey) && Count(call.Account, c.CommodityKey) > 0))
            {
                return new Error(0, "The vanity item of " + listing.Name + " is owned already", HttpStatusCode.Conflict);
            }
            if (Lines(listing.Debit).Any(d => Count(call.Account, d.CommodityKey) < d.Quantity))
            {
                return Errors.Economy.InsufficientFunds;
            }
            var limit = Limit(call.Account, listing);
            if (limit != null)
            {
                return limit;
            }
            foreach (var debit in Lines(listing.Debit))
            {
                Adjust(call.Account, debit.CommodityKey, -debit.Quantity);
            }
            return Buy(call.Account, listing);
        }

        private Error Limit(Account account, StoreListingSkuDto listing)
        {
            int bought;
            account.Purchases.TryGetValue(listing.Name, out bought);
            return listing.PurchaseLimitPerCustomer != null && bought >= listing.PurchaseLimitPerCustomer
                ? new Error(0, "The listing " + listing.Name + " can be bought " + listing.PurchaseLimitPerCustomer + " times", HttpStatusCode.Conflict)
                : null;
        }

        // Credits the listing's commodities; answers the inventory and what was credited.
        private PurchaseResponse Buy(Account account, StoreListingSkuDto listing)
        {
            int bought;
            account.Purchases.TryGetValue(listing.Name, out bought);
            account.Purchases[listing.Name] = bought + 1;
            foreach (var credit in Lines(listing.Credit))
            {
                Adjust(account, credit.CommodityKey, credit.Quantity);
            }
            return new PurchaseResponse { TransactionResponse = Transaction(account, listing.Credit) };
        }

        // A video watched to its end: its kind's reward from the catalog, up to the day's cap of videos.
        private object RedeemVideo(Call call)
        {
            var kind = call.Path["kind"];
            var reward = _catalog.Get<Dictionary<string, InventoryAdjustmentDto>>("store.videoRewards");
            if (!reward.ContainsKey(kind))
            {
                return new Error(0, "There is no video reward " + kind, HttpStatusCode.NotFound);
            }
            var account = call.Account;
            if (account.VideosDay != DateTime.UtcNow.Date)
            {
                account.Videos.Clear();
                account.VideosDay = DateTime.UtcNow.Date;
            }
            int watched;
            account.Videos.TryGetValue(kind, out watched);
            if (watched >= _catalog.Get<int>("store.videoCap"))
            {
                return new Error(0, "No more " + kind + " videos today", HttpStatusCode.Conflict);
            }
            account.Videos[kind] = watched + 1;
            foreach (var credit in Lines(reward[kind]))
            {
                Adjust(account, credit.CommodityKey, credit.Quantity);
            }
            return Transaction(account, reward[kind]);
        }

        // For each scratcher type, the prize of the account's next card of it (drawn ahead of a card not credited yet, as
        // the client asks before its credit arrives); a losing card's type is left out.
        private object ScratchersManifest(Call call)
        {
            var prizes = new Dictionary<string, InventoryAdjustmentDto>();
            foreach (var type in Scratchers().Keys)
            {
                var prize = Prizes(call.Account, type, Math.Max(1, Count(call.Account, type)))[0];
                if (prize != null)
                {
                    prizes[type] = prize;
                }
            }
            return new ScratcherManifestResponse { ScratcherInventoryAdjustments = prizes };
        }

        // A card owned is scratched: the next card of its type is used up and its prize credited.
        private object RedeemScratcher(Call call)
        {
            var type = call.Path["key"];
            var account = call.Account;
            if (!Scratchers().ContainsKey(type) || Count(account, type) < 1)
            {
                return new Error(0, "There is no " + type + " scratcher to redeem", HttpStatusCode.BadRequest);
            }
            var prizes = Prizes(account, type, Count(account, type));
            var prize = prizes[0];
            prizes.RemoveAt(0);
            Adjust(account, type, -1);
            var lines = new List<LineItemAdjustmentDto> { new LineItemAdjustmentDto { CommodityKey = type, Quantity = -1 } };
            foreach (var credit in Lines(prize))
            {
                Adjust(account, credit.CommodityKey, credit.Quantity);
                lines.Add(credit);
            }
            return new RedeemScratcherResponse { Adjustments = new InventoryAdjustmentDto { Adjustments = lines } };
        }

        // The prizes of the account's cards of the type, at least as many as the cards: each drawn once, as its card is
        // first asked for, from the type's prize table (each entry as likely; one without adjustments is a losing card),
        // and kept until that card is used.
        private List<InventoryAdjustmentDto> Prizes(Account account, string type, int cards)
        {
            List<InventoryAdjustmentDto> prizes;
            if (!account.ScratcherPrizes.TryGetValue(type, out prizes))
            {
                account.ScratcherPrizes[type] = prizes = new List<InventoryAdjustmentDto>();
            }
            var table = Scratchers()[type];
            while (prizes.Count < cards)
            {
                var prize = table.Count == 0 ? null : table[_draws.Next(table.Count)];
                prizes.Add(prize != null && Lines(prize).Count == 0 ? null : prize);
            }
            return prizes;
        }

        // The prize table of each scratcher type.
        private Dictionary<string, List<InventoryAdjustmentDto>> Scratchers()
        {
            return _catalog.Get<Dictionary<string, List<InventoryAdjustmentDto>>>("store.scratchers");
        }

        // The downloadable content of the vanity items (their art), which the content manifest lists.
        private List<ContentItem> StoreContent()
        {
            return _catalog.Get<List<ContentItem>>("store.content");
        }

        // The item equipped in each domain, the classic one where none is, which the client reads by its key (a
        // compliment on another player's dice names the item).
        private static EquippedVanityItems Equipped(Account account)
        {
            return new EquippedVanityItems { UserId = account.Id, Items = VanityDomains.ToDictionary(domain => domain, domain => account.VanityItems.ContainsKey(domain) ? account.VanityItems[domain] : domain + ".Classic") };
        }

        // Equips a vanity item of the domain that the account owns, or the domain's classic one.
        private object Equip(Call call)
        {
            var domain = call.Path["domain"];
            var key = call.Read<DiceEquipVanityItemRequest>().CommodityKey;
            var commodity = key == null ? null : Commodity(key);
            if (!VanityDomains.Contains(domain) || commodity == null || commodity.CategoryKey != domain)
            {
                return new Error(0, "There is no " + domain + " item " + key, HttpStatusCode.BadRequest);
            }
            if (key != domain + ".Classic" && Count(call.Account, key) < 1)
            {
                return new Error(0, "The " + domain + " item " + key + " is not owned", HttpStatusCode.Forbidden);
            }
            call.Account.VanityItems[domain] = key;
            return Equipped(call.Account);
        }

        private object Unequip(Call call)
        {
            var domain = call.Path["domain"];
            if (!VanityDomains.Contains(domain))
            {
                return new Error(0, "There is no vanity domain " + domain, HttpStatusCode.BadRequest);
            }
            call.Account.VanityItems.Remove(domain);
            return Equipped(call.Account);
        }

        private InventoryTransactionResponse Transaction(Account account, InventoryAdjustmentDto adjustments)
        {
            return new InventoryTransactionResponse
            {
                Inventory = new InventoryResponse { OwnedItems = new Dictionary<string, UserInventoryLineItemDto>(account.Inventory) },
                Adjustments = adjustments
            };
        }

        private static List<LineItemAdjustmentDto> Lines(InventoryAdjustmentDto adjustments)
        {
            return adjustments == null || adjustments.Adjustments == null ? new List<LineItemAdjustmentDto>() : adjustments.Adjustments;
        }

        private static int Count(Account account, string key)
        {
            UserInventoryLineItemDto item;
            return account.Inventory.TryGetValue(key, out item) ? item.Count : 0;
        }

        private static void Adjust(Account account, string key, int quantity)
        {
            account.Inventory[key] = new UserInventoryLineItemDto { Count = Count(account, key) + quantity, Modified = DateTime.UtcNow };
        }

        private StoreListingSkuDto Listing(string name)
        {
            return name == null ? null : _catalog.Get<List<StoreListingSkuDto>>("store.listings").FirstOrDefault(l => l.Name == name);
        }

        // The catalog's commodity of that key, or null.
        private DiceCommodityDto Commodity(string key)
        {
            return _catalog.Get<List<DiceCommodityDto>>("store.commodities").FirstOrDefault(c => c.Key == key);
        }
    }
}
