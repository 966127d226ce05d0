using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// One tier of a tower: its look, the master challenges to beat in order, and the rewards for
    /// clearing it.
    /// </summary>
    [ProtoContract]
    public class TierModel
    {
        [ProtoMember(1)]
        public string Name { get; set; }

        [ProtoMember(2)]
        public string Theme { get; set; }

        [ProtoMember(3)]
        public string HeaderPath { get; set; }

        [ProtoMember(4)]
        public string HeaderPathLarge { get; set; }

        [ProtoMember(5)]
        public PropertyGroupApiModel Skin { get; set; }

        [ProtoMember(6)]
        public MasterChallengeModel[] MasterChallenges { get; set; }

        [ProtoMember(7)]
        public RewardModel[] TierRewards { get; set; }
    }
}
