using System;
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// A dice master tower: tiers from the bottom up, its open dates, its skin and the chests
    /// that win streaks earn while it runs.
    /// </summary>
    [ProtoContract]
    public class TowerModel
    {
        [ProtoMember(1)]
        public string Id { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public DateTime? StartDate { get; set; }

        [ProtoMember(4)]
        public DateTime? EndDate { get; set; }

        [ProtoMember(5)]
        public TierModel[] Tiers { get; set; }

        [ProtoMember(6)]
        public PropertyGroupApiModel Skin { get; set; }

        [ProtoMember(7)]
        public List<TimedChestRewardModel> DynamicChestRewards { get; set; }
    }
}
