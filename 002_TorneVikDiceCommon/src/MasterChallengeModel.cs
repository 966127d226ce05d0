/*
 * Protobuf model pairing a master with minimum and maximum scores and a rewards array whose getter
 * never returns null.
 */
using ProtoBuf;

using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public class MasterChallengeModel
    {
        private static readonly RewardModel[] _emptyRewards = new RewardModel[0];

        [ProtoMember(1)]
        public MasterModel Master { get; set; }

        [ProtoMember(2)]
        public int MinScore { get; set; }

        [ProtoMember(3)]
        public int MaxScore { get; set; }

        private RewardModel[] _rewards;
        [ProtoMember(4)]
        public RewardModel[] Rewards
        {
            get {
                // An unset or null rewards value yields the one shared zero-length array rather
                // than null.
                return _rewards ?? _emptyRewards;
            }
            set {
                _rewards = value;
            }
        }
    }
}
