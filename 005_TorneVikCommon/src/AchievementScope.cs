using ProtoBuf;

namespace TorneVik.Common
{
  /// <summary>
  /// EnumPassthru lets protobuf-net carry values not named here instead of rejecting them; none is
  /// 0.
  /// </summary>
  [JsonNumeric]
  [ProtoContract(EnumPassthru=true)]
  public enum AchievementScope
  {
    // Be very careful changing the ordinals of these fields.  They are serialized for kv
    // and changing them can have bad short term effects.
    [ProtoEnum]
    Default = 1,
    [ProtoEnum]
    Daily = 2,
    [ProtoEnum]
    Seasonal = 3,
    [ProtoEnum]
    Event = 4,
    Level,
    Master,
    Meta,
    Permanent,
    Standard
  }
}
