using ProtoBuf;

namespace TorneVik.Common
{
  /// <summary>
  /// There is no member with value 0, so a default-initialized field holds a value outside the
  /// named members.
  /// </summary>
  [JsonNumeric]
  [ProtoContract]
  public enum AchievementRewardType
  {
    // Be very careful changing the ordinals of these fields.  They are serialized for kv
    // and changing them can have bad short term effects.
    [ProtoEnum]
    Star = 1,
    [ProtoEnum]
    Commodity = 2
  }
}
