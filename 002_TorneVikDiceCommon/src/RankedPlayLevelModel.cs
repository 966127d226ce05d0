/*
 * Holds one RankedPlayThresholdReward under tag 1, and that object pairs a RankThresholdModel with
 * its reward array.
 */
using System.Diagnostics;
using global::ProtoBuf;

namespace TorneVik.Dice.Common

{
    [global::ProtoBuf.ProtoContract()]
    public class RankedPlayLevelModel
    {
        public RankedPlayLevelModel() {}

        /// <summary>
        /// This is null until assigned, so callers must check it before reading the threshold or
        /// its rewards.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private RankedPlayThresholdReward _thresholdRewards;
        [global::ProtoBuf.ProtoMember(1)]
        public RankedPlayThresholdReward ThresholdRewards
        {
            get { return _thresholdRewards; }
            set { _thresholdRewards = value; }
        }
    }
}
