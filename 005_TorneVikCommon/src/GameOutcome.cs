using ProtoBuf;

namespace TorneVik.Common
{
  /// <summary>
  /// Unknown is 7, not 0; a default 0 outcome is none of these members.
  /// </summary>
  [JsonNumeric]
  [ProtoContract(EnumPassthru=true)]
  public enum GameOutcome
  {
    // Be very careful changing the ordinals of these fields.  They are serialized for kv
    // and changing them can have bad short term effects.
    [ProtoEnum]
    Won = 1,
    [ProtoEnum]
    Lost = 2,
    [ProtoEnum]
    Tied = 3,
    [ProtoEnum]
    Resigned = 4,
    [ProtoEnum]
    OpponentResigned = 5,
    [ProtoEnum]
    Rejected = 6,
    [ProtoEnum]
    Unknown = 7,
    [ProtoEnum]
    Expired = 8
  }
}
