using ProtoBuf;

namespace TorneVik.Common
{
  /// <summary>
  /// EnumPassthru lets newer modes pass through older readers as raw numbers instead of failing.
  /// </summary>
  [ProtoContract(EnumPassthru=true)]
  public enum GameMode
  {
    // Be very careful changing the ordinals of these fields.  They are serialized for kv
    // and changing them can have bad short term effects.
    [ProtoEnum]
    Unknown = 0,
    [ProtoEnum]
    PvP = 1,
    [ProtoEnum]
    Tournament = 2,
    [ProtoEnum]
    MasterShowdown = 3,
    [ProtoEnum]
    SitAndGo = 4,
    [ProtoEnum]
    BossChallenge = 5,
    [ProtoEnum]
    TreeClimb = 6,
    ComputerGame,
    FaceOff,
    Freeroll,
    Pvp = PvP
  }
}
