using ProtoBuf;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// A scored turn: the category chosen, the points it gave and the dice that made them.
    /// </summary>
    [ProtoContract]
    public class TurnModel
    {
        [ProtoMember(1)]
        public RollCategory Category { get; set; }

        [ProtoMember(2)]
        public int Points { get; set; }

        [ProtoMember(3)]
        public int[] Dice { get; set; }
    }
}
