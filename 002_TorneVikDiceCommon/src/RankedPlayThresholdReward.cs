/*
 * Pairs one RankThresholdModel with the commodity rewards for it, under tags 1 and 2.
 */
using System.Diagnostics;
using global::ProtoBuf;

namespace TorneVik.Dice.Common

{
    [global::ProtoBuf.ProtoContract()]
    public class RankedPlayThresholdReward
    {
        public RankedPlayThresholdReward() {}

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private RankThresholdModel _threshold;
        [global::ProtoBuf.ProtoMember(1)]
        public RankThresholdModel Threshold
        {
            get { return _threshold; }
            set { _threshold = value; }
        }

        /// <summary>
        /// The array starts null and its length is not fixed, so one threshold can carry any number
        /// of rewards, including none.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CommodityAndQuantityModel[] _rewards;
        [global::ProtoBuf.ProtoMember(2)]
        public CommodityAndQuantityModel[] Rewards
        {
            get { return _rewards; }
            set { _rewards = value; }
        }
    }
}
