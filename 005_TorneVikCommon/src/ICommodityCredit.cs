/*
 * Contract for a credited commodity: its item kind, an optional mapped value and type, ids, keys,
 * category, name, quantity, free-form metadata and a consumable flag.
 */
using System.Collections.Generic;

namespace TorneVik.Common
{
  public interface ICommodityCredit
  {
    CommodityItemType ItemType { get; set; }
    /// <summary>
    /// Nullable, so null means no mapped value, unlike the other integer members.
    /// </summary>
    int? MappedValue { get; set; }
    string MappedType { get; set; }
    int CommodityId { get; set; }
    string CommodityKey { get; set; }
    string CategoryKey { get; set; }
    int CommodityCategoryId { get; set; }
    string CommodityCategoryName { get; set; }
    string Name { get; set; }
    int Quantity { get; set; }
    Dictionary<string, object> Metadata { get; set; }
    bool IsConsumable { get; set; }
  }
}
