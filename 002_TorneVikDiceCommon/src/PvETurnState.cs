using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// A scored turn in a game against the house, with the buffs active on it.
    /// </summary>
    [ProtoContract]
    public class PvETurnState
    {
        [ProtoMember(1)]
        public RollCategory Category { get; set; }

        [ProtoMember(2)]
        public int Points { get; set; }

        [ProtoMember(3)]
        public int[] Dice { get; set; }

        [ProtoMember(5)]
        public List<string> ActiveBuffIds { get; set; }
    }
}
