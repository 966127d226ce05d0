/*
 * Protobuf platform enum marked JsonNumeric with explicit values for every ProtoEnum member.
 */
using ProtoBuf;

namespace TorneVik.Common
{
  [JsonNumeric]
  [ProtoContract]
  public enum Platform
  {
    [ProtoEnum]
    Unknown = 0,
    [ProtoEnum]
    iOS = 1,
    [ProtoEnum]
    Android = 2,
    [ProtoEnum]
    Blackberry = 3,
    [ProtoEnum]
    WindowsPhone = 4,
    [ProtoEnum]
    WindowsCE = 5,
    [ProtoEnum]
    SymbianOS = 6,
    [ProtoEnum]
    NokiaOS = 7,
    [ProtoEnum]
    WebOS = 8,
    [ProtoEnum]
    Meego = 9,
    [ProtoEnum]
    Bada = 10,
    [ProtoEnum]
    Windows = 11,
    [ProtoEnum]
    Mac = 12,
    [ProtoEnum]
    Other = 13,
    /// <summary>
    /// Values 14 and 15 are unassigned, so Linux is 16 and Facebook 17.
    /// </summary>
    [ProtoEnum]
    Linux = 16,
    [ProtoEnum]
    Facebook = 17,
    [ProtoEnum]
    Server = 100,
    /// <summary>
    /// All takes 999999, far above every other value.
    /// </summary>
    [ProtoEnum]
    All = 999999,
    /// <summary>
    /// Windows8 is an alias of Windows, so both are 11.
    /// </summary>
    Windows8 = Windows
  }
}
