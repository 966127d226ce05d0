/*
 * Protobuf enum of device form factors numbered 0 to 7, with Mobile an alias of Smartphone.
 */
using ProtoBuf;

namespace TorneVik.Common
{
  [JsonNumeric]
  [ProtoContract]
  public enum FormFactor
  {
    [ProtoEnum]
    Unknown = 0,
    [ProtoEnum]
    Smartphone = 1,
    [ProtoEnum]
    FeaturePhone = 2,
    [ProtoEnum]
    Tablet = 3,
    [ProtoEnum]
    PortableMediaPlayer = 4,
    [ProtoEnum]
    Desktop = 5,
    [ProtoEnum]
    Console = 6,
    [ProtoEnum]
    Phablet = 7,
    /// <summary>
    /// iPad2 has no explicit value, so it takes 8, one past Phablet, and has no ProtoEnum.
    /// </summary>
    iPad2,
    Mobile = Smartphone
  }
}
