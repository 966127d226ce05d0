/*
 * Wraps a store listing SKU as a purchasable vanity die. The constructor reads the listing's debit
 * adjustments for its Diamond Dice price and its credit adjustments for the die it grants, and
 * records in Valid whether that parse worked. Purchased asks the inventory service on every read,
 * and CommodityName falls back to a lazy lookup in the vanity item manager. Callers should check
 * Valid before they trust Cost or CommodityKey.
 */
using System;
using System.Linq;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;

public class StorefrontVanityDie : VanityItem
{
    private StoreListingSkuDto _storeListing;
    private int _cost;
    private string _costCommodityKey;
    /// <summary>
    /// False when the listing lacked data or parsing threw; the item then carries the default key
    /// and a placeholder cost.
    /// </summary>
    private bool _valid;

    public StorefrontVanityDie(StoreListingSkuDto dto) : base(dto.Name)
    {
        _storeListing = dto;
        try
        {
            
            _valid = true;
            if (_storeListing == null || _storeListing.Debit == null || _storeListing.Debit.Adjustments == null)
            {
                Debug.LogWarning("Null data can't be handled - the storefront config is bad for " + dto.Name);
                // A cost of -1 marks missing or unparsable listing data, while the branch with no
                // Diamond Dice price uses 0 instead.
                _cost = -1;
                CommodityKey = "Default.VanityDice";
                _valid = false;
                return;
            }

            var debitAdjustement = _storeListing.Debit.Adjustments.FirstOrDefault(a => a.CommodityKey == "DiamondDice");

            if (debitAdjustement != null)
            {
                _cost = debitAdjustement.Quantity;
                _costCommodityKey = debitAdjustement.CommodityKey;
                
                // The key becomes the first credit adjustment that is a vanity die, replacing the
                // listing name given to the base; if none matches, First throws and the catch
                // marks the item invalid.
                CommodityKey = _storeListing.Credit.Adjustments.Where(a => StorefrontConstants.Credits.IsVanityDie(a.CommodityKey)).First().CommodityKey;
            }
            else
            {
                Debug.LogWarning("Store listing sku " + _storeListing.Name + " has nothing for Diamond Dice");
                _cost = 0;
                CommodityKey = "Default.VanityDice";
                _valid = false;
            }
        }
        catch(Exception e)
        {
            _cost = -1;
            CommodityKey = "Default.VanityDice";
            Debug.LogWarning("An exception has occured while parsing a StoreListingSkuDto into a StorefrontVanityDie. This will cause problems: " + e.ToString());
            _valid = false;
        }
    }

    public bool Purchased
    {
        get
        {
            var ix = CommonServiceFactory.GetService<InventoryService>();
            if (ix.Inventory != null)
            {
                var items = ix.Inventory.InventoryItems;
                // An inventory entry with quantity 0 counts as not owned.
                return items.ContainsKey(CommodityKey) && items[CommodityKey].Quantity != 0;
            }

            // Before the inventory has loaded, every die reads as not purchased.
            return false;
        }
    }

    public bool IsFeaturedItem
    {
        get
        {
            string featuredItemVal;
            return _storeListing.DisplayDetails != null &&
                   _storeListing.DisplayDetails.TryGetValue("IsFeaturedItem", out featuredItemVal) &&
                   bool.Parse(featuredItemVal);
        }
    }

    public int Cost { get { return _cost; } }
    public string CostCommodityKey { get { return _costCommodityKey; } }
    public StoreListingSkuDto StoreListing { get { return _storeListing; } }
    public override string CommodityName { get {
            // The name is resolved on first read and stored in the base property, so later reads
            // skip the lookup; it stays null if the manager has no such die.
            if (base.CommodityName == null)
            {
                var commodity = CommonServiceFactory.GetService<VanityItemManager>().GetVanityItem(VanityItemType.VanityDice.ToString(), CommodityKey);
                if (commodity != null)
                {
                    base.CommodityName = commodity.CommodityName;
                }
            }
            return base.CommodityName;
        } }
    public bool Valid { get { return _valid; } }
}
