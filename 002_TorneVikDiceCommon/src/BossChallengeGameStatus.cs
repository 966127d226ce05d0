/*
 * Boss challenge game statuses with explicit numbers that serialization keeps.
 */
using ProtoBuf;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public enum BossChallengeGameStatus
    {
        NotFound = 0,
        WbLost = 3,
        WbWon = 4,
        Tie = 5,
        LimitReached = 9
    }
}
