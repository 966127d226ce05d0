/*
 * Groups three commodity amounts for ranked play. They are one ante cost and two arrays, one of
 * win rewards and one of complete-game incentives. Each is stored as a CommodityAndQuantityModel,
 * so keys and counts share the same shape throughout.
 */
using System.Diagnostics;
using global::ProtoBuf;

namespace TorneVik.Dice.Common

{
    [global::ProtoBuf.ProtoContract()]
    public class RankedPlayAnteRewardData
    {
        public RankedPlayAnteRewardData() {}

        /// <summary>
        /// Only a single model is held here, not an array, so a cost in more than one commodity
        /// cannot be expressed.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CommodityAndQuantityModel _anteCost;
        [global::ProtoBuf.ProtoMember(1)]
        public CommodityAndQuantityModel AnteCost
        {
            get { return _anteCost; }
            set { _anteCost = value; }
        }

        /// <summary>
        /// Both arrays start null and nothing here fills them in, so an instance that has never
        /// been set has no rewards rather than an empty list.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CommodityAndQuantityModel[] _winRewards;
        [global::ProtoBuf.ProtoMember(2)]
        public CommodityAndQuantityModel[] WinRewards
        {
            get { return _winRewards; }
            set { _winRewards = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CommodityAndQuantityModel[] _completeGameIncentive;
        [global::ProtoBuf.ProtoMember(3)]
        public CommodityAndQuantityModel[] CompleteGameIncentive
        {
            get { return _completeGameIncentive; }
            set { _completeGameIncentive = value; }
        }
    }
}
