using ProtoBuf;

namespace TorneVik.Common
{
  /// <summary>
  /// ClientMarkedReadyForCompletion is 15, leaving a gap; new members must not reuse a stored
  /// number.
  /// </summary>
  [JsonNumeric]
  [ProtoContract]
  public enum AchievementStatus
  {
    // Be very careful changing the ordinals of these fields.  They are serialized for kv
    // and changing them can have bad short term effects.
    [ProtoEnum]
    Incomplete = 0,
    [ProtoEnum]
    ReadyForCompletion = 1,
    [ProtoEnum]
    Complete = 2,
    [ProtoEnum]
    ClientMarkedReadyForCompletion = 15,
    Available,
    Awarded,
    CLAIMED,
    Collectable,
    CollectableProcessing,
    Earned,
    HasBeenClaimed,
    Popped,
    Rewarded,
    UNLOCKED,
    Unavailable,
    Completed = Complete
  }
}
