/*
 * Protobuf enum of rank methods; Count takes 2 and Rank 3, and PercentRank is an alias of
 * Percentage.
 */
using ProtoBuf;

namespace TorneVik.Common
{
  [JsonNumeric]
  [ProtoContract]
  public enum LeaderboardRankMethod
  {
    [ProtoEnum]
    Fixed = 0,
    [ProtoEnum]
    Percentage = 1,
    Count,
    Rank,
    PercentRank = Percentage
  }
}
