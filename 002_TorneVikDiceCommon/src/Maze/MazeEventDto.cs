/*
 * Protobuf data carriers for a user's maze event: its schedule dates, a cell map and
 * reward-progress map keyed by string, a currency balance, and rewards already granted. The second
 * type holds one reward's costs and claim flag. Neither type has logic.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common.Maze
{
    [ProtoContract]
    public class MazeEventDto
    {
        /// <summary>
        /// Protobuf matches fields by these numbers, not by property names, so renaming is harmless
        /// but renumbering breaks data already exchanged.
        /// </summary>
        [ProtoMember(1)]
        public string Id { get; set; }
        [ProtoMember(2)]
        public string Name { get; set; }
        [ProtoMember(3)]
        public string Description { get; set; }
        [ProtoMember(4)]
        public DateTime StartDate { get; set; }
        [ProtoMember(5)]
        public DateTime WarningDate { get; set; }
        [ProtoMember(6)]
        public DateTime EndDate { get; set; }
        /// <summary>
        /// An empty dictionary writes no bytes, so after deserializing, Map may be null rather than
        /// empty; the same holds for RewardProgress and EarnedRewards.
        /// </summary>
        [ProtoMember(7)]
        public Dictionary<string, UserMazeCellDto> Map { get; set; }
        [ProtoMember(8)]
        public int Currency { get; set; }
        [ProtoMember(9)]
        public Dictionary<string, UserMazeRewardProgressDto> RewardProgress { get; set; }
        [ProtoMember(10)]
        public int ExploreCostPerHiddenCell { get; set; }
        [ProtoMember(11)]
        public List<GrantedLineItemAdjustmentDto> EarnedRewards { get; set; }
        [ProtoMember(12)]
        public string CurrencyName { get; set; }
        [ProtoMember(13)]
        public string CurrencyIcon { get; set; }
        [ProtoMember(14)]
        public string StartingCellKey { get; set; }
        [ProtoMember(15)]
        public string MazeIcon { get; set; }
    }
    [ProtoContract]
    public class UserMazeRewardProgressDto
    {
        [ProtoMember(1)]
        public string Id { get; set; }
        [ProtoMember(2)]
        public string Name { get; set; }
        [ProtoMember(3)]
        public LineItemAdjustmentDto Reward { get; set; }
        [ProtoMember(4)]
        public LineItemAdjustmentDto UnlockCost { get; set; }
        [ProtoMember(5)]
        public int UnlockCostOwned { get; set; }
        [ProtoMember(6)]
        public LineItemAdjustmentDto InstantUnlockCost { get; set; }
        [ProtoMember(7)]
        public bool Claimed { get; set; }
    }
}
