using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
	/// <summary>
	/// A store listing: what a purchase debits and credits, its in-app sku and the listings it
	/// falls back to.
	/// </summary>
	[ProtoContract]
	public class StoreListingSkuDto
	{
		[ProtoMember(1)]
		public string Name { get; set; }

		[ProtoMember(2)]
		public string IapSku { get; set; }

		[ProtoMember(3)]
		public InventoryAdjustmentDto Debit { get; set; }

		[ProtoMember(4)]
		public InventoryAdjustmentDto Credit { get; set; }

		[ProtoMember(5)]
		public int? PurchaseLimitPerCustomer { get; set; }

		[ProtoMember(6)]
		public StoreListingSkuDto OriginalListing { get; set; }

		[ProtoMember(7)]
		public StoreListingSkuDto FallbackListing { get; set; }

		[ProtoMember(8)]
		public Dictionary<string, string> DisplayDetails { get; set; }

		[ProtoMember(9)]
		public StoreListingSkuDto SecondaryListing { get; set; }

		[ProtoMember(10)]
		public Dictionary<string, InventoryAdjustmentDto> ExtraCredit { get; set; }
	}
}
