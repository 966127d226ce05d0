using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// A stake level: what each player puts in and what the winner, the loser or a tie takes
    /// home.
    /// </summary>
    [ProtoContract]
    public class PvPWageringTierDto
    {
        [ProtoMember(1)]
        public string TierKey { get; set; }

        [ProtoMember(2)]
        public string TierName { get; set; }

        [ProtoMember(3)]
        public int MinBonusRoll { get; set; }

        [ProtoMember(5)]
        public InventoryAdjustmentDto Wager { get; set; }

        [ProtoMember(6)]
        public InventoryAdjustmentDto WinnerRewards { get; set; }

        [ProtoMember(7)]
        public InventoryAdjustmentDto LoserRewards { get; set; }

        [ProtoMember(8)]
        public InventoryAdjustmentDto TieRewards { get; set; }

        [ProtoMember(9)]
        public bool? TierUnlocked { get; set; }

        [ProtoMember(10)]
        public int RequiredXpLevel { get; set; }
    }
}
