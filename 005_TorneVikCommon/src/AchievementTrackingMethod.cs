using ProtoBuf;

namespace TorneVik.Common
{
  /// <summary>
  /// EnumPassthru keeps unknown stored numbers readable; None is 1, so 0 means unset, not None.
  /// </summary>
  [JsonNumeric]
  [ProtoContract(EnumPassthru=true)]
  public enum AchievementTrackingMethod
  {
    // Be very careful changing the ordinals of these fields.  They are serialized for kv
    // and changing them can have bad short term effects.
    [ProtoEnum]
    None = 1,
    [ProtoEnum]
    ClientTracksPerGame = 2,
    [ProtoEnum]
    ClientTracksCrossGame = 3,
    [ProtoEnum]
    ServerTracks = 4,
    [ProtoEnum]
    ServerDetectsAndTracks = 5
  }
}
