using ProtoBuf;

namespace TorneVik.Common
{
  /// <summary>
  /// None is 0 and stored, so an unset behavior loads nothing.
  /// </summary>
  [ProtoContract]
  public enum LeaderboardLoadBehavior {
    // Be very careful changing the ordinals of these fields.  They are serialized for kv
    // and changing them can have bad short term effects.
    [ProtoEnum]
    None = 0,
    [ProtoEnum]
    Top = 1,
    [ProtoEnum]
    TopAndAroundMe = 2,
    DEFAULT,
    SeedHeadMoreTail,
    SeedTailMoreHead
  }
}
