using ProtoBuf;

namespace TorneVik.Common
{
  /// <summary>
  /// These members carry no ProtoEnum attribute; their numbers are still the stored values and must
  /// not change.
  /// </summary>
  [JsonNumeric]
  [ProtoContract]
  public enum AggregationMethod
  {
    // Be very careful changing the ordinals of these fields.  They are serialized for kv
    // and changing them can have bad short term effects.
    Add = 0,
    Min = 1,
    Max = 2,
    Set = 3
  }
}
