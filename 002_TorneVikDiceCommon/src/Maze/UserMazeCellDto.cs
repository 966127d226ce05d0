/*
 * Protobuf state of one maze cell, held by coordinate key in a maze map.
 */
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common.Maze
{
    [ProtoContract]
    public class UserMazeCellDto
    {
        [ProtoMember(1)]
        public MazeCellStatus Status { get; set; }

        [ProtoMember(2)]
        public int Cost { get; set; }

        [ProtoMember(3)]
        public LineItemAdjustmentDto Reward { get; set; }

        [ProtoMember(4)]
        public bool HiddenReward { get; set; }

        /// <summary>
        /// When true, the explore cost is Cost itself, not the hidden-neighbour count times
        /// ExploreCostPerHiddenCell.
        /// </summary>
        [ProtoMember(5)]
        public bool FixedCost { get; set; }
    }

}
