using ProtoBuf;

namespace TorneVik.Common
{
  /// <summary>
  /// Values start at 1, so a status of 0 means never set, and new states must take numbers above 9.
  /// </summary>
  [JsonNumeric]
  [ProtoContract(EnumPassthru=true)]
  public enum GameStatus
  {
    // Be very careful changing the ordinals of these fields.  They are serialized for kv
    // and changing them can have bad short term effects.
    [ProtoEnum]
    Requested = 1,
    [ProtoEnum]
    Rejected = 2,
    [ProtoEnum]
    Playing = 3,
    [ProtoEnum]
    Won = 4,
    [ProtoEnum]
    Tied = 5,
    [ProtoEnum]
    Resigned = 6,
    [ProtoEnum]
    Expired = 7,
    [ProtoEnum]
    Searching = 8,
    [ProtoEnum]
    Finalizing = 9,
    AbandonedResignation,
    DoesntHaveGame,
    ExpiredRanked,
    FindingOpponent,
    OpponentTurn,
    OutOfTime,
    PLAYER2_QUIT_YOU_KILLED,
    RANKED_PLAY_AWAITING_OPPONENT,
    StatusWaitingForOpponent,
    TimeLimitExpired,
    WaitingForPlayer,
    YourTurn,
    // The names the game sets and reads for the server's statuses above.
    RequestPending = Requested,
    Challenged = Requested,
    Unaccepted = Requested,
    DECLINED = Rejected,
    DeclinedGame = Rejected,
    InProgress = Playing,
    Normal = Playing,
    Complete = Won,
    FinishedGame = Won,
    GAME_OVER = Won,
    ResigningPlayerQuit = Resigned,
    Completed = Complete,
    Declined = DECLINED,
    EXPIRED = Expired,
    GameOver = GAME_OVER,
    ResignedGame = Resigned,
    RESIGNED_GAME = Resigned,
    TIED_GAME = Tied,
    Tie = Tied,
    TiedGame = Tied
  }
}
