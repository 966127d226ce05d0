/*
 * Protobuf enum of commodity item kinds; value 1 is unassigned and Giftable is 2.
 */
using ProtoBuf;

namespace TorneVik.Common
{
  [JsonNumeric]
  [ProtoContract]
  public enum CommodityItemType
  {
    [ProtoEnum]
    Inventory = 0,
    [ProtoEnum]
    Giftable = 2
  }
}
