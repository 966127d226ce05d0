/*
 * Shows a thanks screen listing what a purchase added to the player's inventory. In Start the view
 * model subscribes to PurchaseCreditedEvent and then hides its game object. Each event replaces
 * the stored adjustments. The view is pushed onto RootViewStack only when the event has at least
 * one line item. ItemsAddedText turns those line items into one line per sprite, summing the
 * positive quantities. Dismiss pops the view and announces the dismissal. The simulateIAP debug
 * command builds a one-item event and raises it, so it goes through the same handler as a real
 * credit.
 */
using System;
using System.Collections.Generic;
using System.Text;
using RentaFen;
using Opencoding.CommandHandlerSystem;
using TorneVik.Client.Services;
using TorneVik.Common;

namespace Dice.Client
{
    public class PurchaseThanksViewModel : ViewModel
    {
        /// <summary>
        /// Adjustments from the most recent credited event, read by ItemsAddedText. They are
        /// overwritten even when the event turns out to be empty.
        /// </summary>
        InventoryAdjustmentDto _adjustments;

        protected override void Start()
        {
            base.Start();

            // The field is assigned before the emptiness check, so an empty event clears what the
            // text would show, but no view is pushed for it.
            DomainEvents.RegisterDomainEventHandler<PurchaseCreditedEvent>(evt => {
                _adjustments = evt.Adjustments;

                if (_adjustments == null || !_adjustments.Adjustments.NullSafeAny()) {
                    UnityEngine.Debug.LogWarning("PurchaseCreditedEvent had no adjustments to show");
                }
                else {
                    // Notifies bindings before the push, so ItemsAddedText is recomputed from the
                    // new adjustments by the time the view appears.
                    RaiseAllPropertiesChanged();
                    CommonServiceFactory.GetService<RootViewStack>().Push(this);
                }
            });

            gameObject.SetActive(false); 
        }

        public void Dismiss()
        {
            // The view is popped first and the dismiss event is raised after, so listeners see the
            // stack without this screen.
            CommonServiceFactory.GetService<RootViewStack>().Pop();
            
            DomainEvents.Raise(new PurchaseThanksPromptDismissEvent());
        }

        public String ItemsAddedText
        {
            get {
                String text = null;

                // Returns null when there are no adjustments, or when no positive item resolves to
                // a sprite.
                if (_adjustments != null && _adjustments.Adjustments != null)
                {
                    // Count totals per commmodity.
                    var itemTotals = new Dictionary<String, Int32>();

                    for (var i = 0; i < _adjustments.Adjustments.Count; ++i) {
                        var adjustment = _adjustments.Adjustments[i];

                        // Only add positive adjustments to the view
                        if (adjustment.Quantity > 0) {
                            // Sprite lookup tries the commodity key first. If that gives nothing,
                            // the commodity is looked up in the manifest. An unknown scratcher, or
                            // any commodity ScratchersManager reports as a scratcher, gets the
                            // generic "Scratcher" sprite. Anything else gets its category sprite.
                            // A commodity missing from the manifest is logged and skipped.
                            var spriteStr = CommodityStringHelper.GetSprite(adjustment.CommodityKey);
                            if (String.IsNullOrEmpty(spriteStr)) {
                                var commodity = TorneVik.Common.CommonServiceFactory.GetService<CommodityService<TorneVik.Dice.Common.DiceCommodityDto>>().CommodityManifest.GetCommodity(adjustment.CommodityKey);
                                if (commodity != null) {
                                    if (commodity.UnknownScratcher == true) {
                                        spriteStr = CommodityStringHelper.GetSprite("Scratcher", null);
                                    }
                                    else if (CommonServiceFactory.GetService<ScratchersManager>().IsScratcher(commodity.Key)) {
                                        spriteStr = CommodityStringHelper.GetSprite("Scratcher", null); 
                                    }
                                    else {
                                        var categoryKey = commodity.CategoryKey;

                                        spriteStr = CommodityStringHelper.GetSprite(categoryKey);
                                    }
                                }
                                else {
                                    UnityEngine.Debug.LogWarning("Commodity not found for [" + adjustment.CommodityKey + "]");
                                }
                            }
                            
                            // Totals are keyed by sprite string, not by commodity, so two
                            // scratchers of 2 and 3 merge into one line, "5 <sprite>". Items that
                            // end with no sprite are dropped.
                            if (!String.IsNullOrEmpty(spriteStr)) {
                                Int32 prev = 0;
                                if (itemTotals.ContainsKey(spriteStr)) {
                                    prev = itemTotals[spriteStr];
                                }
                                prev += adjustment.Quantity;
                                itemTotals[spriteStr] = prev;
                            }
                        }
                    }

                    if (itemTotals.Count > 0) {
                        var builder = new StringBuilder();

                        foreach (var kvp in itemTotals)
                        {
                            // The n0 format adds culture-specific digit grouping with no decimals:
                            // in an en-US culture, 1500 becomes "1,500".
                            builder.Append($"{kvp.Value:n0} {kvp.Key}");
                            builder.Append("\n");                     
                        }

                        // Drops the trailing newline left by the last line. The builder is never
                        // empty here, because itemTotals has at least one entry.
                        if (builder.Length > 0) {
                            builder.Remove(builder.Length - 1, 1);
                            text = builder.ToString();
                        }
                    }
                }

                return text;
            }
        }

        /// <summary>
        /// A zero or negative amount still produces a non-empty list, so the view is pushed, but
        /// ItemsAddedText returns null for it.
        /// </summary>
        [CommandHandlerAttribute(Name = "simulateIAP", Description = "Simulate the action of making an in app purchase")]
        public void SimulateIAP([AutocompleteAttribute(typeof(PurchaseThanksViewModel), "SimulateIAPAutoComplete")] string commodityKey, int amount)
        {
            var purchaseCreditEvent = new PurchaseCreditedEvent();
            purchaseCreditEvent.Adjustments = new InventoryAdjustmentDto();
            purchaseCreditEvent.Adjustments.Adjustments = new List<LineItemAdjustmentDto>();
            var item = new LineItemAdjustmentDto();
            item.CommodityKey = commodityKey;
            item.Quantity = amount;
            purchaseCreditEvent.Adjustments.Adjustments.Add(item);

            DomainEvents.Raise(purchaseCreditEvent);
        }

        
        /// <summary>
        /// Fixed autocomplete suggestions for the commodityKey argument of simulateIAP.
        /// </summary>
        public static IEnumerable<String> SimulateIAPAutoComplete()
        {
            yield return "Scratchers";
            yield return "BonusRoll";
        }

        internal override bool HandlesDebugCommandsWhileInactive => true;
    }
} //End of namespace Dice.Client
