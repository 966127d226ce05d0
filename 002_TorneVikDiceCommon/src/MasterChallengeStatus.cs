/*
 * Status of a master challenge on the wire.
 */
using ProtoBuf;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public enum MasterChallengeStatus
    {
        NotStarted = 0,
        InProgress = 1,
        Defeated = 2,
        Failed = 3,
        Expired = 4,
        Locked = 5,

        /// <summary>
        /// Has the same value 0 as NotStarted, so both names write and read as the same number.
        /// </summary>
        NEVER_ATTEMPTED = NotStarted
    }
}
