using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TorneVik.Common;
using Xunit;

namespace Dice.Tests
{
    // One server with DiceUXV5 and a guest past onboarding, shared by the store's tests.
    public sealed class StoreFixture : IDisposable
    {
        public readonly Harness Harness = new Harness("DiceUXV5");
        public readonly Player Player;

        public StoreFixture()
        {
            Player = Harness.Guest();
            Player.Send("completeOnboarding");
        }

        public void Dispose()
        {
            Harness.Dispose();
        }
    }

    // Jobs 58-62 as the README runs them, and the server's rules for purchases, videos and vanity items.
    public class StoreTests : IClassFixture<StoreFixture>
    {
        private readonly Harness _harness;
        private readonly Player _player;

        public StoreTests(StoreFixture fixture)
        {
            _harness = fixture.Harness;
            _player = fixture.Player;
        }

        // Unpaid billing refuses a purchase from the store page with the code's message; a player whose billing a test
        // made paid is credited the listing bought there and the sale listing of a deep link, and logs the receipts.
        [Fact]
        public void StorePurchaseIsRefusedUnpaidAndCreditedPaid()
        {
            Home();
            _player.Tap("ApplicationRootViewModel", "OpenStore");
            _player.Until(() => See(_player, "StorefrontViewModel").Contains("LocalizedPrice = $7.99"), "the store page");
            _player.Tap("StorefrontEntryViewModel:BonusRolls50", "Select");
            Once(_player, "tap StorefrontViewModel BuySelectedListing", "Tapped BuySelectedListing");
            Alert(_player, "Purchasing is not enabled on your device right now.");
            _player.Tap("AlertViewModel:Purchasing", "Dismiss");

            var purchases = Regex.Matches(_harness.ServerLog, "POST /store/purchase -> ok").Count;
            Environment.SetEnvironmentVariable("UNITY_PURCHASING_PAID", "1");
            var paid = _harness.Guest();
            Environment.SetEnvironmentVariable("UNITY_PURCHASING_PAID", null);
            paid.Send("completeOnboarding");
            paid.Send("logpurchasing");
            paid.Tap("ApplicationRootViewModel", "OpenStore");
            paid.Tap("StorefrontEntryViewModel:BonusRolls50", "Select");
            Once(paid, "tap StorefrontViewModel BuySelectedListing", "Tapped BuySelectedListing");
            paid.Until(() => Owned(paid, "BonusRoll") == 50, "50 bonus rolls");
            Assert.Equal(2, Owned(paid, "UnknownScratcher"));
            Assert.Contains("ProcessPurchase receipt = [{\"Store\":\"GooglePlay\"", paid.Log);
            paid.Send("deeplink dice://store/purchase?storeListingName=NoSuchListing");
            paid.Send("deeplink dice://store/purchase?storeListingName=BonusRolls50");
            paid.Until(() => Owned(paid, "BonusRoll") == 100, "100 bonus rolls");
            Assert.Equal(purchases + 2, Regex.Matches(_harness.ServerLog, "POST /store/purchase -> ok").Count);
        }

        // A receipt is credited once, for its listing's own product, up to the listing's limit.
        [Fact]
        public void StorePurchaseTakesEachReceiptOnceForItsProductWithinTheLimit()
        {
            var key = Account();
            Func<string, string, string, Response<PurchaseResponse>> buy = (listing, order, product) => _harness.Call<PurchaseResponse>("POST", "store/purchase", new PurchaseRequest
            {
                StoreListingName = listing,
                StoreReceiptData = "{\"orderId\":\"" + order + "\",\"productId\":\"" + product + "\",\"purchaseToken\":\"t\"}",
                StoreReceiptSignature = "s"
            }, key);
            Assert.Null(buy("NoAds", "GPA.1", "dice.noads").Error);
            Assert.NotNull(buy("NoAds", "GPA.1", "dice.noads").Error);
            Assert.NotNull(buy("NoAds", "GPA.2", "dice.noads").Error);
            Assert.NotNull(buy("BonusRolls10", "GPA.3", "dice.noads").Error);
            var credited = buy("BonusRolls10", "GPA.4", "dice.bonusrolls.10").Data.TransactionResponse.Inventory.OwnedItems;
            Assert.Equal(1, credited["NoAds"].Count);
            Assert.Equal(15, credited["BonusRoll"].Count);
        }

        // With nothing bought, restoring purchases reports it and sends no receipt.
        [Fact]
        public void RestorePurchasesRestoresNothing()
        {
            Home();
            var purchases = Regex.Matches(_harness.ServerLog, "/store/purchase").Count;
            _player.Tap("HeaderViewModel", "ShowSettings");
            _player.Tap("SettingsViewModel", "RestorePurchases");
            Alert(_player, "Past purchase transactions, if any, have been restored.");
            _player.Tap("AlertViewModel:Restored", "Dismiss");
            Assert.Equal(purchases, Regex.Matches(_harness.ServerLog, "/store/purchase").Count);
            _player.Tap("SubMenuHeaderViewModel", "NavigateBack");
        }

        // No ad fills: the store offers no video, tapping one shows none and counts none; the ads manager, started once
        // the application root has come in, reads the caps and refreshes them; the ads commands act and check their
        // argument; a video that completes is redeemed for its reward, three a day.
        [Fact]
        public void VideosDoNotFillAndCompletedOnesAreRedeemedUpToTheCap()
        {
            Home();
            _player.Tap("ApplicationRootViewModel", "OpenStore");
            var store = See(_player, "StorefrontViewModel");
            Assert.Contains("IsIncentivizedVideoAvailable = False", store);
            Assert.Contains("IsOfferwallAvailable = False", store);
            _player.Tap("StorefrontViewModel", "WatchVideo");
            _player.Tap("StorefrontViewModel", "WatchScratcherVideo");
            _player.Tap("StorefrontViewModel", "VisitOfferwall");
            _player.Until("Ad cap settings refreshed", "refreshvideocaps", 60);
            _player.Send("videocaps");
            Assert.Contains("Scratcher Max:1 Watched:0", Alert(_player, "BonusRoll Max:1 Watched:0"));
            _player.Tap("AlertViewModel:Caps", "Dismiss");
            _player.Until("Invalid adType - ignoring", "unmute Banner");
            _player.Until("Disabled incentivized mute period", "unmute incentivized");
            _player.Send("adstestharness");
            _player.Until(() => _player.Look().Contains("IsIncentivizedAvailable = False"), "the ads test harness");
            _player.Tap("AdsTestHarnessViewModel", "ShowIncentivizedAd");
            _player.Tap("AdsTestHarnessViewModel", "Dismiss");
            Assert.DoesNotContain("/offerwall/", _harness.ServerLog);

            var key = Account();
            for (var video = 1; video <= 3; video++)
            {
                Assert.Equal(video, _harness.Call<InventoryTransactionResponse>("POST", "offerwall/redeem/video-incentives/bonus-rolls", null, key).Data.Inventory.OwnedItems["BonusRoll"].Count);
            }
            Assert.NotNull(_harness.Call<InventoryTransactionResponse>("POST", "offerwall/redeem/video-incentives/bonus-rolls", null, key).Error);
            Assert.Equal(1, _harness.Call<InventoryTransactionResponse>("POST", "offerwall/redeem/video-incentives/scratchers", null, key).Data.Inventory.OwnedItems["UnknownScratcher"].Count);
        }

        // Without a card the scratcher shows the empty path and can't be scratched; a card owned is scratched, and the
        // prize it shows is the one credited; the next card is played after the used one flips. Each card keeps its
        // prize: the code asks for the prizes before it takes a losing card away, and shows the next card with them.
        [Fact]
        public void ScratchersRedeemTheCardsOwnedForThePrizesTheyShow()
        {
            Home();
            _player.Tap("ApplicationRootViewModel", "OpenStore");
            _player.Tap("StorefrontViewModel", "OpenScratchers");
            _player.Until(() => See(_player, "ScratcherViewModel").Contains("BannerTitle = You ran out of Scratchers!"), "the empty scratcher");
            Once(_player, "scratch", "Nothing to scratch: the card is covered");
            _player.Tap("ScratcherViewModel", "Dismiss");
            Once(_player, "credit GoldScratcher 2", "Inventory adjusted");
            var rolls = Owned(_player, "BonusRoll");
            var diamonds = Owned(_player, "DiamondDice");
            _player.Tap("StorefrontViewModel", "OpenScratchers");
            for (var played = 1; played <= 2; played++)
            {
                _player.Until(() =>
                {
                    var card = See(_player, "ScratcherViewModel");
                    return card.Contains("CanScratch = True") && card.Contains("CellOneRevealed = False");
                }, "a card to scratch");
                Once(_player, "scratch", "Scratched every cell");
                string scratched = null;
                _player.Until(() => (scratched = See(_player, "ScratcherViewModel")).Contains("ScratcherCount = " + (2 - played))
                    && scratched.Contains("BannerTitle = CONGRATULATIONS!"), "the card redeemed and its prize shown");
                if (scratched.Contains("YOU WON: <sprite name=\"BonusRolls\"> 20"))
                {
                    rolls += 20;
                }
                else
                {
                    Assert.Contains("10 DiamondDices", scratched);
                    diamonds += 10;
                }
                _player.Until(() => Owned(_player, "GoldScratcher") == 2 - played, "the card used up");
                if (played == 1)
                {
                    Once(_player, "tap ScratcherViewModel PlayAnotherScratcher", "Tapped PlayAnotherScratcher");
                }
            }
            Assert.Equal(rolls, Owned(_player, "BonusRoll"));
            Assert.Equal(diamonds, Owned(_player, "DiamondDice"));
            _player.Tap("ScratcherViewModel", "Dismiss");

            var key = Account();
            Action<int> adjust = quantity => _harness.Call<InventoryGetResponse>("POST", "inventory/adjust", new CommodityCreditRequest { CommodityKey = "UnknownScratcher", Quantity = quantity }, key);
            Func<InventoryAdjustmentDto> shown = () => _harness.Call<ScratcherManifestResponse>("GET", "scratchers/manifest", null, key).Data.ScratcherInventoryAdjustments.GetValueOrDefault("UnknownScratcher");
            adjust(60);
            var card = shown();
            for (var left = 60; left > 0; left--)
            {
                if (card == null)
                {
                    card = shown();
                    adjust(-1);
                    continue;
                }
                var credited = _harness.Call<RedeemScratcherResponse>("POST", "scratchers/redeem/UnknownScratcher", null, key).Data.Adjustments.Adjustments.Last();
                Assert.Equal(card.Adjustments[0].CommodityKey + " " + card.Adjustments[0].Quantity, credited.CommodityKey + " " + credited.Quantity);
                card = shown();
            }
        }

        // The dice page lists the classic die and the store's dice; one dearer than the diamonds held shows what is
        // lacking, one affordable is bought, equipped and unequipped; frames credited show owned, and one is equipped.
        [Fact]
        public void VanityDiceAreBoughtWithDiamondsAndVanityItemsEquipped()
        {
            Home();
            _player.Send("deeplink dice://game/vanityDice");
            _player.Until(() => See(_player, "VanityCollectionViewModel").Contains("CommodityName=Ocean Dice"), "the vanity dice");
            var diamonds = Owned(_player, "DiamondDice");
            Once(_player, "tap VanityCollectionCellViewModel:Flame OnBuy", "Tapped OnBuy");
            _player.Until(() => See(_player, "InsufficientInventoryViewModel").Contains("You need an additional " + (40 - diamonds)), "the diamonds lacking");
            _player.Tap("InsufficientInventoryViewModel", "Dismiss");

            Once(_player, "credit DiamondDice 20", "Inventory adjusted");
            Once(_player, "tap VanityCollectionCellViewModel:Ocean OnBuy", "Tapped OnBuy");
            Alert(_player, "Buy Ocean Dice ?");
            Once(_player, "tap AlertViewModel:Ocean Accept", "Tapped Accept");
            _player.Until(() => Owned(_player, "VanityDice.Ocean") == 1, "the Ocean dice bought");
            Assert.Equal(diamonds, Owned(_player, "DiamondDice"));
            _player.Tap("VanityCollectionCellViewModel:Ocean", "OnEquipDetailedView");
            _player.Until(() => See(_player, "VanityCollectionViewModel").Contains("EquippedItem = {CommodityKey=VanityDice.Ocean"), "the Ocean dice equipped");
            _player.Tap("VanityCollectionCellViewModel:VanityDice.Classic", "OnEquipDetailedView");
            _player.Until(() => _harness.ServerLog.Contains("DELETE /me/vanity-items/VanityDice -> ok"), "the classic die again");
            _player.Tap("SubMenuHeaderViewModel", "NavigateBack");

            Once(_player, "credit VanityFrames.Gold 1", "Inventory adjusted");
            Once(_player, "credit VanityFrames.Silver 1", "Inventory adjusted");
            _player.Send("deeplink dice://game/vanityFrames");
            _player.Until(() => Regex.IsMatch(See(_player, "VanityFrameCollectionViewModel"), "CollectedItems = \\[3\\]\\n.*\\n.*Gold Frame.*\\n.*Silver Frame"), "the frames credited owned");
            _player.Tap("VanityCollectionCellViewModel:VanityFrames.Gold", "OnEquipDetailedView");
            _player.Until(() => See(_player, "VanityFrameCollectionViewModel").Contains("EquippedItem = {CommodityKey=VanityFrames.Gold"), "the gold frame equipped");
            _player.Tap("SubMenuHeaderViewModel", "NavigateBack");
        }

        // Buying from the inventory needs enough of what the listing costs and a vanity item not owned yet; only an
        // item owned, or the classic one, is equipped.
        [Fact]
        public void VanityPurchasesAndEquipsFollowTheInventory()
        {
            var key = Account();
            Func<string, Response<PurchaseResponse>> buy = listing => _harness.Call<PurchaseResponse>("POST", "store/internal/purchase", new PurchaseRequest { StoreListingName = listing }, key);
            Func<string, string, Response<EquippedVanityItems>> equip = (domain, item) => _harness.Call<EquippedVanityItems>("PUT", "me/vanity-items/" + domain, new TorneVik.Dice.Common.DiceEquipVanityItemRequest { CommodityKey = item }, key);
            Assert.Equal(Errors.Economy.InsufficientFunds.ErrorCode, buy("SilverFrame").Error.ErrorCode);
            Assert.NotNull(equip("VanityFrames", "VanityFrames.Silver").Error);
            _harness.Call<InventoryGetResponse>("POST", "inventory/adjust", new CommodityCreditRequest { CommodityKey = "Stars", Quantity = 600 }, key);
            Assert.Equal(100, buy("SilverFrame").Data.TransactionResponse.Inventory.OwnedItems["Stars"].Count);
            Assert.NotNull(buy("BonusRolls10").Error);
            _harness.Call<InventoryGetResponse>("POST", "inventory/adjust", new CommodityCreditRequest { CommodityKey = "Stars", Quantity = 500 }, key);
            Assert.NotNull(buy("SilverFrame").Error);
            Assert.Equal("VanityFrames.Silver", equip("VanityFrames", "VanityFrames.Silver").Data.Items["VanityFrames"]);
            Assert.NotNull(equip("VanityDice", "VanityFrames.Silver").Error);
            Assert.Equal("VanityDice.Classic", equip("VanityDice", "VanityDice.Classic").Data.Items["VanityDice"]);
            var frames = _harness.Call<InventoryGetResponse>("GET", "inventory?commodityCategoryKey=VanityFrames", null, key).Data.Items;
            Assert.Equal("VanityFrames.Silver", Assert.Single(frames).CommodityKey);
        }

        // A vanity cell handed no item, as the overlay's starting cell is when opened without one, takes it.
        [Fact]
        public void VanityCellTakesNoItem()
        {
            var cell = new UnityEngine.GameObject("Cell", typeof(UnityEngine.RectTransform));
            cell.SetActive(false);
            var viewModel = cell.AddComponent<VanityCollectionCellViewModel>();
            viewModel.SetData(null);
            Assert.Null(viewModel.RawItemData);
            UnityEngine.Object.DestroyImmediate(cell);
        }

        // What the display shows of the view, or nothing while it isn't shown.
        private static string See(Player player, string view)
        {
            var from = player.Log.Length;
            player.Send("look " + view);
            player.Until(() => player.Log.IndexOf("== ", from, StringComparison.Ordinal) >= 0 || player.Log.IndexOf("Nothing shown", from, StringComparison.Ordinal) >= 0, "look " + view);
            System.Threading.Thread.Sleep(300);
            return player.Log.Substring(from);
        }

        // Back to the main menu, closing the screens over it.
        private void Home()
        {
            _player.Until(() =>
            {
                var top = _player.Look();
                if (top.StartsWith("== ApplicationRootViewModel", StringComparison.Ordinal))
                {
                    return true;
                }
                _player.Send("tap " + top.Substring(3).Split(' ', '\n')[0] + " Dismiss");
                _player.Send("tap SubMenuHeaderViewModel NavigateBack");
                return false;
            }, "the main menu");
        }

        // The alert once it shows the text; other areas' alerts before it are dismissed.
        private static string Alert(Player player, string text)
        {
            string alert = null;
            player.Until(() =>
            {
                alert = See(player, "AlertViewModel");
                if (alert.Contains("Title = ") && !alert.Contains(text))
                {
                    player.Send("tap AlertViewModel Dismiss");
                }
                return alert.Contains(text);
            }, "an alert: " + text);
            return alert;
        }

        // A line typed once, for what must not happen twice, and what it prints.
        private static void Once(Player player, string line, string printed)
        {
            player.Send(line);
            player.Until(printed);
        }

        // How much of the commodity the player's inventory holds, as "inventory" prints it.
        private static int Owned(Player player, string key)
        {
            var from = player.Log.Length;
            var end = "InventoryEnd" + from;
            player.Send("inventory");
            player.Until("Nothing shown: no " + end, "look " + end);
            var match = Regex.Match(player.Log.Substring(from), "^" + Regex.Escape(key) + ": ([0-9,]+)", RegexOptions.Multiline);
            return match.Success ? int.Parse(match.Groups[1].Value.Replace(",", "")) : 0;
        }

        // A new account of the server's own, and its session key.
        private string Account()
        {
            return _harness.Call<UserLoginResponse>("POST", "users", new UserCreateRequest { AutoGenerateName = true }, null).Data.SecretKey;
        }

    }
}
