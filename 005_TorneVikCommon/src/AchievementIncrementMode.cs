/*
 * Protobuf enum marked JsonNumeric with two modes: Increment is 0 and Set is 1.
 */
using ProtoBuf;

namespace TorneVik.Common
{
  [JsonNumeric]
  [ProtoContract]
  public enum AchievementIncrementMode
  {
    [ProtoEnum]
    Increment = 0,

    [ProtoEnum]
    Set = 1
  }
}
