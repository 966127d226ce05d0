/*
 * Event data for a credited purchase: price in cents, storefront, product and store SKU ids, and
 * inventory adjustments.
 */
using TorneVik.Common;

namespace Dice.Client
{
	public class PurchaseCreditedEvent : IDomainEvent
	{
		public PurchaseCreditedEvent ()
		{
		}

		public int PriceInCents { get; set; }
		public string StorefrontName { get; set; }
		public string ProductId { get; set; }
		public string StoreSkuId { get; set; }
		public InventoryAdjustmentDto Adjustments { get; set; }
	}
}
