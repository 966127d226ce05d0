using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common.TreeClimb
{
    /// <summary>
    /// A reward on the climb that is earned on reaching its score.
    /// </summary>
    [ProtoContract]
    public class TreeClimbFixedRewardDto
    {
        [ProtoMember(1)]
        public string Key { get; set; }

        [ProtoMember(2)]
        public int Score { get; set; }

        [ProtoMember(3)]
        public List<LineItemAdjustmentDto> Rewards { get; set; }

        [ProtoMember(4)]
        public bool Claimed { get; set; }
    }
}
