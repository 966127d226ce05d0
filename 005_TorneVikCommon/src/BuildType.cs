using ProtoBuf;

namespace TorneVik.Common
{
  /// <summary>
  /// Unknown is 0 so a build type never set reads as Unknown rather than a real build.
  /// </summary>
  [JsonNumeric]
  [ProtoContract]
  public enum BuildType
  {
    // Be very careful changing the ordinals of these fields.  They are serialized for kv
    // and changing them can have bad short term effects.
    [ProtoEnum]
    Unknown = 0,
    [ProtoEnum]
    Debug = 1,
    [ProtoEnum]
    Production = 2,
    [ProtoEnum]
    Internal = 3,
    Release
  }
}
