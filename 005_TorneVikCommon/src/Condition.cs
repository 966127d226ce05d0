/*
 * Protobuf enum of four conditions numbered 0 to 3, without ProtoEnum attributes.
 */
using ProtoBuf;

namespace TorneVik.Common
{
  [JsonNumeric]
  [ProtoContract]
  public enum Condition
  {
    GameOver = 0,
    GameComplete = 1,
    Win = 2,
    TurnOver = 3
  }
}
