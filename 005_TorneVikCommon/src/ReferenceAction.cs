/*
 * Protobuf enum of seven reference actions numbered consecutively from 0 to 6, marked JsonNumeric
 * and ProtoEnum throughout.
 */
using ProtoBuf;

namespace TorneVik.Common
{
  [JsonNumeric]
  [ProtoContract]
  public enum ReferenceAction
  {
    [ProtoEnum]
    TurnBonusRoll = 0,
    [ProtoEnum]
    Rewind = 1,
    [ProtoEnum]
    ResetExpiration = 2,
    [ProtoEnum]
    PayAhead = 3,
    [ProtoEnum]
    Resurrection = 4,
    [ProtoEnum]
    DoOver = 5,
    [ProtoEnum]
    ExtraCredit = 6
  }
}
