/*
 * Protobuf enum of promo display modes: None, FirstEntry and Always, numbered 0 to 2.
 */
using ProtoBuf;
namespace TorneVik.Common
{
  [JsonNumeric]
  [ProtoContract]
  public enum PromoDisplayBehavior
  {
    [ProtoEnum]
    None = 0,
    [ProtoEnum]
    FirstEntry = 1,
    [ProtoEnum]
    Always = 2
  }
}
