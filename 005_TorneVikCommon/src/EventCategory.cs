/*
 * Protobuf enum of four event categories numbered consecutively from 0 to 3.
 */
using ProtoBuf;
namespace TorneVik.Common
{
  [ProtoContract]
  public enum EventCategory {
    [ProtoEnum]
    EventLobby = 0,
    [ProtoEnum]
    Tournament = 1,
    [ProtoEnum]
    MainLobby = 2,
    [ProtoEnum]
    ArenaPromotions = 3
  }
}
