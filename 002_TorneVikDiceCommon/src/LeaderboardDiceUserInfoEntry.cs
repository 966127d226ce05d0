using ProtoBuf;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// One leaderboard row; DisplayRank, when set, is the rank to show in place of Rank.
    /// </summary>
    [ProtoContract]
    public class LeaderboardDiceUserInfoEntry
    {
        [ProtoMember(1)]
        public int UserId { get; set; }

        [ProtoMember(2)]
        public long Rank { get; set; }

        [ProtoMember(3)]
        public long? DisplayRank { get; set; }

        [ProtoMember(4)]
        public long Score { get; set; }

        [ProtoMember(5)]
        public DiceUserInfo Player { get; set; }
    }
}
