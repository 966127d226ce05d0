using System;
using ProtoBuf;

/// <summary>
/// When the user last nudged the opponent of a game; saved so a game is nudged at most once a day.
/// </summary>
[ProtoContract]
public class GameNudgeStatus
{
    [ProtoMember(1)]
    public string GameId { get; set; }

    [ProtoMember(2)]
    public DateTime LastNudgedTime { get; set; }
}
