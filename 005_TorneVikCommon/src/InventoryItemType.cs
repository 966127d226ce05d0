/*
 * Protobuf enum of inventory item kinds, Own and Giftable; Basic is an alias of Own, 0.
 */
using ProtoBuf;

namespace TorneVik.Common
{
  [JsonNumeric]
  [ProtoContract]
  public enum InventoryItemType
  {
    [ProtoEnum]
    Own = 0,
    [ProtoEnum]
    Giftable = 1,
    Basic = Own
  }
}
