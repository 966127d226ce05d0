/*
 * Protobuf model that pairs a completion count with an array of reward models, as fields 1 and 2.
 */
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public class TowerRewardModel
    {
        [ProtoMember(1)]
        public int CompletionCount { get; set; }

        [ProtoMember(2)]
        public RewardModel[] Rewards { get; set; }
    }
}
