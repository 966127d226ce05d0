using System;
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common.TreeClimb
{
    /// <summary>
    /// A reward on the climb that must be reached before it expires.
    /// </summary>
    [ProtoContract]
    public class TreeClimbTimedRewardDto
    {
        [ProtoMember(1)]
        public string Key { get; set; }

        [ProtoMember(2)]
        public int Score { get; set; }

        [ProtoMember(3)]
        public List<LineItemAdjustmentDto> Rewards { get; set; }

        [ProtoMember(4)]
        public bool Claimed { get; set; }

        [ProtoMember(5)]
        public DateTime? Expiration { get; set; }
    }
}
