using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// A master the player beat in a season, with both final scores and what the win paid.
    /// </summary>
    [ProtoContract]
    public class DefeatedMasterModel
    {
        [ProtoMember(1)]
        public MasterModel Master { get; set; }

        [ProtoMember(2)]
        public int PlayerScore { get; set; }

        [ProtoMember(3)]
        public int MasterScore { get; set; }

        [ProtoMember(4)]
        public RewardModel[] Rewards { get; set; }
    }
}
