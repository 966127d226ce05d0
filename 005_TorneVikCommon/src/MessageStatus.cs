/*
 * Protobuf enum of message send states numbered 0 to 3, from Composing to Failed.
 */
using ProtoBuf;

namespace TorneVik.Common
{
  [ProtoContract]
  public enum MessageStatus {
    [ProtoEnum]
    Composing = 0,
    [ProtoEnum]
    Sending = 1,
    [ProtoEnum]
    Sent = 2,
    [ProtoEnum]
    Failed = 3
  }
}
