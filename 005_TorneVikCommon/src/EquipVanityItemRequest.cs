/*
 * Protobuf request naming the vanity item to equip and its commodity key, registered with the
 * generic Response type.
 */
using TorneVik.Common;

namespace TorneVik.Common
{
  [ProtoBuf.ProtoContract]
  [ProtobufGenericType(typeof(Response<>))]
  public class EquipVanityItemRequest : Request
  {
    [ProtoBuf.ProtoMember(1)]
    public string VanityItem { get; set; }
    [ProtoBuf.ProtoMember(2)]
    public string CommodityKey { get; set; }
  }
}
