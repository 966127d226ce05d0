using ProtoBuf;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// A ranked tier: its ante and payouts, the threshold to reach it and the levels inside it.
    /// </summary>
    [ProtoContract]
    public class RankedPlayTierModel
    {
        [ProtoMember(1)]
        public string Name { get; set; }

        [ProtoMember(2)]
        public CommodityAndQuantityModel AnteCost { get; set; }

        [ProtoMember(3)]
        public CommodityAndQuantityModel[] WinRewards { get; set; }

        [ProtoMember(4)]
        public CommodityAndQuantityModel[] CompleteGameIncentive { get; set; }

        [ProtoMember(5)]
        public RankedPlayThresholdReward TierThresholdReward { get; set; }

        [ProtoMember(6)]
        public RankedPlayLevelModel[] Levels { get; set; }
    }
}
