using ProtoBuf;

namespace TorneVik.Common
{
  /// <summary>
  /// Values start at 1 and are stored, so a default 0 is not any named type.
  /// </summary>
  [JsonNumeric]
  [ProtoContract(EnumPassthru=true)]
  public enum AchievementType
  {
    // Be very careful changing the ordinals of these fields.  They are serialized for kv
    // and changing them can have bad short term effects.
    [ProtoEnum]
    Goal = 1,
    [ProtoEnum]
    MetaAchievement = 2,
    [ProtoEnum]
    CymetecAchievement = 3,
    [ProtoEnum]
    Level = 4,
    Daily,
    Meta = MetaAchievement
  }
}
