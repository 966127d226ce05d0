/*
 * Keeps the player's inventory and dice commodity manifest loaded and in step with account events.
 * Start waits until services are initialized and the player is ready to play, then loads both and
 * registers handlers. Every login reloads. A returning user's login and a credited purchase each
 * fetch the server inventory and then run an ordered vanity refresh. A Facebook connect award does
 * the same and then may equip Facebook items in place of classic defaults. Load also rebuilds the
 * set of vanity dice keys from the manifest, IsLoaded reports whether both loads have produced
 * data, and two debug console commands credit or log inventory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Opencoding.CommandHandlerSystem;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

namespace Dice.Client.Modules.Economy
{
    [RegisteredSingleton]
    public class InventoryManager : MonoBehaviour
    {
        #region MonoBehaviour methods ////////////////////////////////////////////

        /// <summary>
        /// Set only by the inventory callback in Load, and set even when that callback reports an
        /// error; IsLoaded combines it with null checks on the fetched data.
        /// </summary>
        private bool _isLoaded = false;
        /// <summary>
        /// Shared by both inventory-refresh paths and passed by ref to StartOrRestartCoroutine, so
        /// the Facebook path and the login/purchase path drive the same coroutine slot.
        /// </summary>
        private Coroutine _updateVanCor;
        /// <summary>
        /// Created in Start only after the readiness wait, so readers before then see null; Load's
        /// commodity callback fills it.
        /// </summary>
        public HashSet<string> VanityDiceKeys { get; private set; }

        /// <summary>
        /// Registering in Awake lets other components find this manager through
        /// CommonServiceFactory from their own Start, since every Awake in a scene runs before any
        /// Start.
        /// </summary>
        private void Awake()
        {
            CommonServiceFactory.Register(this);
        }

        // Yeah, yeah, I know, Start is "ugly" because of the monobehaviour inheritance. Anyway, since I can't eliminate it, there's no point 
        // in effecting an arbitrary change to one way over another. We should identify ways where we truly need to enforce developers to 
        // maintain state and preferable way of loading things in Awake and leave the Start stuff alone when possible.
        private IEnumerator Start()
        {
            // Give AwardsManager and VanityItemManager a chance to do service setup:
            AuthenticationManager authManager = CommonServiceFactory.GetService<AuthenticationManager>();

            // Polls each frame until both the services flag and the auth manager report ready;
            // nothing below runs before then.
            yield return new WaitWhile(() => !AppConfig.IsTorneVikServicesInitialized || !authManager.IsReadyToPlay);

            // The set must exist before Load, because Load's commodity callback clears and fills
            // it.
            VanityDiceKeys = new HashSet<string>();
            Load();
            // Every login reloads inventory and commodities; the handler registered next also runs
            // on the same event.
            DomainEvents.RegisterDomainEventHandler<UserLoggedInEvent>((UserLoggedInEvent evt) => Load());
            // On login, Facebook incentives take priority; otherwise a returning user gets a full
            // inventory and vanity refresh, while a new user gets only the Load above.
            DomainEvents.RegisterDomainEventHandler<UserLoggedInEvent>( (evt) =>
            {
                if (evt.FacebookConnectIncentives != null)
                {
                    HandleFacebookConnectIncentivizes(evt.FacebookConnectIncentives.Adjustments);
                }
                else if (!evt.IsNewUser)
                {
                    UpdateUserInventory();
                }
            });
            DomainEvents.RegisterDomainEventHandler<UserReceivedFacebookConnectAwardsEvent>( (evt) =>
            {
                HandleFacebookConnectIncentivizes(evt.Adjustments);
            });
            // A credited store purchase refreshes the server inventory and then the vanity view
            // models.
            DomainEvents.RegisterDomainEventHandler<PurchaseCreditedEvent>( (evt) =>
            {
                UpdateUserInventory();
            });
        }

        /// <summary>
        /// Asks awards and vanity items to update, then refreshes the frame collection view model
        /// and waits for it to finish before starting the dice collection, so the two refreshes
        /// never overlap and frames always come first; the callback runs only after both finish.
        /// </summary>
        private IEnumerator UpdateUserVanityItems(Action finishedCallback = null)
        {
            // Update Awards:
            CommonServiceFactory.GetService<AwardsManager>().UpdateAwards();

            CommonServiceFactory.GetService<VanityItemManager>().UpdateVanityItems();

            // Gotta wait on these instead of just doing Updates because *I think* we need to match the refresh properties order to match the vanity item manager update order.
            var vanityFrameCollVM = CommonServiceFactory.GetService<VanityFrameCollectionViewModel>();
            vanityFrameCollVM.StartOrRestartCoroutine(ref vanityFrameCollVM.RefreshCoroutine, vanityFrameCollVM.RefreshAllProperties());
            while (vanityFrameCollVM.IsRefreshing)
            {
                yield return null;
            }

            var vanityDiceCollVM = CommonServiceFactory.GetService<VanityCollectionViewModel>();
            vanityDiceCollVM.StartOrRestartCoroutine(ref vanityDiceCollVM.RefreshCoroutine, vanityDiceCollVM.RefreshAllProperties());
            while (vanityDiceCollVM.IsRefreshing)
            {
                yield return null;
            }

            // A null callback is allowed; the Facebook path passes
            // EquipFacebookVanityItemsIfAppropriate here.
            if (finishedCallback != null)
            {
                finishedCallback();
            }
        }

        /// <summary>
        /// Queues an inventory fetch and restarts the vanity refresh once any response arrives; the
        /// response is not inspected, so an errored fetch still triggers the refresh.
        /// </summary>
        private void UpdateUserInventory()
        {
            NetworkService.QueueNetworkRequest(CommonServiceFactory.GetService<InventoryService>().UpdateInventory((response) =>
            {
                this.StartOrRestartCoroutine(ref _updateVanCor, UpdateUserVanityItems());
            }));
        }

        private void HandleFacebookConnectIncentivizes(List<LineItemAdjustmentDto> adjustments)
        {
            // Nothing happens unless Facebook is connected and there is at least one adjustment; a
            // null or empty list is ignored.
            if (CommonServiceFactory.GetService<FacebookManager>().IsConnected && adjustments != null && adjustments.Count > 0)
            {
                NetworkService.QueueNetworkRequest(CommonServiceFactory.GetService<InventoryService>().UpdateInventory((response) =>
                {
                    this.StartOrRestartCoroutine(ref _updateVanCor, UpdateUserVanityItems(EquipFacebookVanityItemsIfAppropriate));
                }));
            }
        }

        /// <summary>
        /// Each domain is checked on its own: when a non-classic die or frame is equipped, that
        /// domain is left as it is.
        /// </summary>
        private void EquipFacebookVanityItemsIfAppropriate()
        {
            var itemMan = CommonServiceFactory.GetService<VanityItemManager>();
            if (itemMan.IsClassicDieEquipped)
            {
                itemMan.EquipFacebookItem(VanityItemManager.VanityDiceDomain);
            }
            if (itemMan.IsClassicFrameEquipped)
            {
                itemMan.EquipFacebookItem(VanityItemManager.VanityFrameDomain);
            }
        }

        #endregion // MonoBehaviour methods ///////////////////////////////////////

        public void ForceUpdate()
        {
            Load();
        }

        /// <summary>
        /// Starts the inventory request and the commodity update side by side; neither waits for
        /// the other, and IsLoaded turns true only once the flag and both results are present.
        /// </summary>
        private void Load()
        {
            NetworkService.QueueNetworkRequest(CommonServiceFactory.GetService<InventoryService>().UpdateInventory((error) =>
            {
                if (error != null)
                {
                    Debug.LogError("Error updating inventory: " + error);
                } 
                _isLoaded = true;
            }));

            var commoditySvc = CommonServiceFactory.GetService<CommodityService<DiceCommodityDto>>();
            commoditySvc.UpdateCommodities((error) =>
            {
                if (error != null)
                {
                    Debug.LogError("Error updating commodities: " + error);
                } 
                // Cleared after the response, even an errored one, so a failed update still
                // rebuilds the set from whatever manifest the service holds.
                VanityDiceKeys.Clear();
                var diceCommodityList = commoditySvc.CommodityManifest.GetCommoditiesByCategory(VanityItemManager.VanityDiceDomain);
                foreach (var commodity in diceCommodityList)
                {
                    // Only commodities in the dice domain whose category key is exactly VanityDice
                    // are kept.
                    if (commodity.CategoryKey == "VanityDice")
                    {
                        VanityDiceKeys.Add(commodity.Key);
                    }
                }
            });
        }

        public bool IsLoaded
        {
            get
            {
                return _isLoaded && (CommonServiceFactory.GetService<InventoryService>().Inventory != null)
                    && (CommonServiceFactory.GetService<CommodityService<DiceCommodityDto>>().CommodityManifest != null);
            }
        }

        /// <summary>
        /// Debug console command; a null request from AdjustInventory is skipped, and the log line
        /// is written either way.
        /// </summary>
        [CommandHandler(Name = "credit", Description = "Credit or debit your inventory immediately; use negative numbers to debit; don't debit past 0 or it won't work")]
        public void Credit([Autocomplete(typeof(InventoryManager), "AdjustInventoryAutoComplete")] string commodityKey, int amount)
        {
            NetworkRequest networkRequest = CommonServiceFactory.GetService<InventoryService>().AdjustInventory(commodityKey, amount);
            if (networkRequest != null)
            {
                NetworkService.QueueNetworkRequest(networkRequest);
            }
            Debug.Log("Inventory adjusted");
        }

        [CommandHandler(Name = "inventory", Description = "Log your inventory")]
        public void LogInventory()
        {
            var inventoryService = CommonServiceFactory.GetService<InventoryService>();
            foreach (var item in inventoryService.Inventory.AllItems)
            {
                // Quantities use the n0 format, so 12345 is logged with group separators, as
                // 12,345 in an English culture.
                Debug.Log(string.Format("{0}: {1:n0}",item.CommodityKey,item.Quantity));
            }
        }
       
        /// <summary>
        /// Fixed suggestion list for the credit command's commodityKey argument, which the
        /// Autocomplete attribute names by string.
        /// </summary>
        public static IEnumerable<string> AdjustInventoryAutoComplete()
        {
            yield return "BonusRoll";
            yield return "DiamondDice";
            yield return "Stars";
        }
    }
}
