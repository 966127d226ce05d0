/*
 * Protobuf enum of leaderboard sparseness options numbered 0 to 4, each marked ProtoEnum.
 */
using ProtoBuf;

namespace TorneVik.Common
{
  [ProtoContract]
  public enum LeaderboardSparseness {
    [ProtoEnum]
    None = 0,
    [ProtoEnum]
    Default = 1,
    [ProtoEnum]
    Top = 2,
    [ProtoEnum]
    Bottom = 3,
    [ProtoEnum]
    TopBottom = 4
  }
}
