using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// A player's own goal in a community event: the event currency of each benchmark, in
    /// ascending order, with the reward for passing it at the same index, and the currency at
    /// which the player qualifies for the community rewards.
    /// </summary>
    [ProtoContract]
    public class PersonalGoalModel
    {
        [ProtoMember(1)]
        public List<RewardModel> ThresholdRewards { get; set; }

        [ProtoMember(2)]
        public List<int> Benchmarks { get; set; }

        [ProtoMember(3)]
        public int ThresholdCurrency { get; set; }
    }
}
