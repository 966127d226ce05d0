/*
 * Plain protobuf message of wagering lobby settings with no logic: lobby enable flag and texts,
 * the user's status, flags for buddy matching, free entry and the daily invite cap, a cooldown
 * count in days, and a buddy record used for free entry.
 */
using ProtoBuf;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public class PvPWageringConfigDto
    {
        [ProtoMember(1)]
        public bool LobbyEnabled { get; set; }

        [ProtoMember(2)]
        public string LobbyTitle { get; set; }

        [ProtoMember(3)]
        public string LobbySubtitle { get; set; }

        [ProtoMember(4)]
        public PvPWageringUserStatus UserStatus { get; set; }

        [ProtoMember(5)]
        public bool BuddyMatchingEnabled { get; set; }

        [ProtoMember(6)]
        public bool FreeEntryAvailable { get; set; }

        [ProtoMember(7)]
        public bool DailyInviteCapReached { get; set; }

        [ProtoMember(8)]
        public int CounterChallengeDeclinedCooldownDays { get; set; }

        [ProtoMember(9)]
        public PvPWageringBuddy FreeEntryBot { get; set; }
    }
}
