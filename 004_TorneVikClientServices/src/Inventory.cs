/*
 * Holds a player's item counts keyed by commodity key, built either from a server inventory
 * response or from a list of inventory infos. It is serialized with protobuf through its single
 * dictionary field.
 */
namespace TorneVik.Client.Services
{
	using System;
	using System.Collections.Generic;
	using global::TorneVik.Common;
	using global::ProtoBuf;
	using System.Linq;
	
	[ProtoContract]
	public class Inventory
	{
		[ProtoMember(1)]
		public Dictionary<string, InventoryItem> InventoryItems = new Dictionary<string, InventoryItem>();
			
		public Inventory ()
		{
		}
		
		public Inventory (InventoryResponse response)
		{
			Init (response.OwnedItems);
		}
		
		public Inventory (IEnumerable<InventoryInfo> items)
		{
			foreach(var item in items)
			{
				// Indexer assignment means a later entry with the same commodity key replaces an
				// earlier one instead of throwing.
				InventoryItems [item.CommodityKey] = new InventoryItem{ Quantity = item.Quantity, CommodityKey = item.CommodityKey};
			}
		}
		
		private void Init (Dictionary<string, UserInventoryLineItemDto> items)
		{
			foreach (var kvp in items) {
				var item = kvp.Value;
				// The dictionary key, not a field of the line item, becomes the commodity key, and
				// Count maps to Quantity.
				InventoryItems [kvp.Key] = new InventoryItem{ Quantity = item.Count, CommodityKey = kvp.Key };
			}
		}

		public InventoryItem Get(string commodityKey)
		{
			InventoryItem val;
			// Returns null for an unknown key, because TryGetValue leaves val at its default.
			InventoryItems.TryGetValue (commodityKey, out val);
			return val;
		}

		public InventoryItem Create(string commodityKey)
		{
			var val = new InventoryItem{ CommodityKey = commodityKey, Quantity = 0};
			// Add throws ArgumentException if the key already exists, so Get should return null
			// for the key before this is called.
			InventoryItems.Add (commodityKey, val);
			return val;
		}


		public int GetQuantity(string commodityKey)
		{
			InventoryItem val;
			return InventoryItems.TryGetValue (commodityKey, out val) ? val.Quantity : 0;
		}

		public Dictionary<string, InventoryItem> ToDictionary ()
		{
			// Shallow copy: the dictionary is new, but the InventoryItem objects are shared, so
			// changing a quantity through the copy changes this inventory.
			return new Dictionary<string, InventoryItem> (InventoryItems);
		}
		
		public IEnumerable<InventoryItem> AllItems {
			get {
				// Enumerates the live values lazily; adding or removing items during the iteration
				// throws InvalidOperationException.
				foreach(InventoryItem item in InventoryItems.Values){
					yield return item;
				}
			}
		}
	}
}
