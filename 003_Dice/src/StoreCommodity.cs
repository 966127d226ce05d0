/*
 * Plain mutable record for one store item: identity, display text, price, SKUs, banner, sale and
 * recharge figures. No property is validated or computed, so each holds its default (0, null or
 * false) until assigned.
 */
using System.Collections.Generic;
using TorneVik.Client.Services;
using TorneVik.Common;

public class StoreCommodity
{

    /// <summary>
    /// Nested items of the same type, null unless assigned.
    /// </summary>
    public List<StoreCommodity> Credits { get; set; }
    public string CategoryKey { get; set; }
    public string CommodityKey { get; set; }
    public int CommodityId { get; set; }
    public int CommodityPriceId { get; set; }
    public float SubscriptionLengthDays { get; set; }
    public string Name { get; set; }
    public string Subtitle { get; set; }
    public int Quantity { get; set; }
    public int SortOrder { get; set; }

    /// <summary>
    /// These four name a second commodity by key, id, category key and name, mirroring the item's
    /// own key, id and category fields.
    /// </summary>
    public string DenominationCommodityKey { get; set; }
    public int DenominationCommodityId { get; set; }
    public string DenominationCommodityCategoryKey { get; set; }
    public string DenominationCommodityName { get; set; }

    public float Price { get; set; }
    public string IapSku { get; set; }

    public int BannerType { get; set; }
    public string BannerText { get; set; }

    public bool IsOnSale { get; set; }

    public CommodityItemType ItemType { get; set; }
    public string Sku { get; set; }
    public bool IsConsumable { get; set; }
    public int PriceCategory { get; set; }
    public int PriceCategoryId { get; set; }
    public int MappedValue { get; set; }
    public string MappedType { get; set; }
    public string LocalizedPrice { get; set; }
    /// <summary>
    /// Both are kept as preformatted strings, separate from the numeric Price.
    /// </summary>
    public string OriginalLocalizedPrice { get; set; }
    public string Metadata { get; set; }

    public int RechargeAmount { get; set; }
    public float RechargeTime { get; set; }

    public int Increase { get; set; }
    public int Discount { get; set; }

}
