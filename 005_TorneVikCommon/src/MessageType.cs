/*
 * Protobuf enum of message origins; numbering starts at 1, so 0 is unassigned.
 */
using ProtoBuf;

namespace TorneVik.Common
{
  [JsonNumeric]
  [ProtoContract]
  public enum MessageType {
    [ProtoEnum]
    User = 1,
    [ProtoEnum]
    System = 2
  }
}
