using ProtoBuf;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// State of a game against the house: a dice master tower game or a boss challenge.
    /// </summary>
    [ProtoContract]
    public enum PvEGameStatus
    {
        Unknown = 0,
        Available = 1,
        InProgress = 2,
        PlayerWon = 3,
        PlayerLost = 4,
        Win = 5,
        Loss = 6,
        Tie = 7,
        TowerExpired = 8
    }
}
