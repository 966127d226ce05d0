/*
 * Protobuf message that maps a user's equipped vanity items by string key to string values and
 * carries that user's id.
 */
using System.Collections.Generic;
using TorneVik.Common;


namespace TorneVik.Common
{
  [ProtoBuf.ProtoContract]
  [ProtobufGenericType(typeof(Response<>))]
  public class EquippedVanityItems
  {
    public EquippedVanityItems()
    {
      // Items starts as an empty dictionary, so a new instance can be added to without a null
      // check.
      Items = new Dictionary<string, string>();
    }

    [ProtoBuf.ProtoMember(1)]
    public Dictionary<string, string> Items { get; set; }

    [ProtoBuf.ProtoMember(2)]
    public int UserId { get; set; }
  }
}
