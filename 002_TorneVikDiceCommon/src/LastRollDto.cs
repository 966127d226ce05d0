using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// The last scored roll of a game, with the buffs that were active on it.
    /// </summary>
    [ProtoContract]
    public class LastRollDto
    {
        public LastRollDto()
        {
        }

        public LastRollDto(RollCategoryWithPoints roll)
        {
            Category = roll.Category;
            Points = roll.Points;
            Dice = roll.Dice;
            ActiveBuffIds = roll.ActiveBuffIds;
        }

        [ProtoMember(1)]
        public RollCategory Category { get; set; }

        public int CategoryOrdinal
        {
            get { return (int)Category; }
        }

        [ProtoMember(2)]
        public int Points { get; set; }

        [ProtoMember(3)]
        public int[] Dice { get; set; }

        [ProtoMember(4)]
        public List<string> ActiveBuffIds { get; set; }
    }
}
