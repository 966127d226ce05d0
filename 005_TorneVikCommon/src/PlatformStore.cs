/*
 * Protobuf enum of app stores and purchase channels numbered 0 to 5, with Unknown as 0.
 */
using ProtoBuf;

namespace TorneVik.Common
{
  [JsonNumeric]
  [ProtoContract]
  public enum PlatformStore
  {
    [ProtoEnum]
    Unknown = 0,
    [ProtoEnum]
    AppleAppStore = 1,
    [ProtoEnum]
    GoogleCheckout = 2,
    [ProtoEnum]
    AmazonMarketplace = 3,
    [ProtoEnum]
    Facebook = 4,
    [ProtoEnum]
    Flexion = 5
  }
}
