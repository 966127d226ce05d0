/*
 * Protobuf enum of player kinds stored as sbyte and numbered 0 to 2.
 */
using ProtoBuf;

namespace TorneVik.Common
{
  [JsonNumeric]
  [ProtoContract]
  public enum PlayerType : sbyte
  {
    [ProtoEnum]
    Human = 0,
    [ProtoEnum]
    Bot = 1,
    [ProtoEnum]
    Supernatural = 2
  }
}
