using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// A player's own goal in a community event: the reward for each benchmark passed.
    /// </summary>
    [ProtoContract]
    public class PersonalGoalModel
    {
        [ProtoMember(1)]
        public List<RewardModel> ThresholdRewards { get; set; }
    }
}
