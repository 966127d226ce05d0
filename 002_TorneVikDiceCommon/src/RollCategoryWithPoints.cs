/*
 * Records a roll category with its points, device count, dice and active buff ids.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public class RollCategoryWithPoints
    {
        /// <summary>
        /// Leaves every member at its default, for deserialization or for setting properties one by
        /// one.
        /// </summary>
        public RollCategoryWithPoints()
        {
        }

        /// <summary>
        /// Sets only category and points; DeviceCount stays 0, and Dice and ActiveBuffIds stay
        /// null.
        /// </summary>
        public RollCategoryWithPoints(RollCategory category, int points)
        {
            Category = category;
            Points = points;
        }

        [ProtoMember(1)]
        public RollCategory Category { get; set; }

        [ProtoMember(2)]
        public int Points { get; set; }

        [ProtoMember(3)]
        public int DeviceCount { get; set; }

        [ProtoMember(4)]
        public int[] Dice { get; set; }

        [ProtoMember(5)]
        public List<string> ActiveBuffIds { get; set; }
    }
}
