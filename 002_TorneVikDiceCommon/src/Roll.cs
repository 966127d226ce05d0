using ProtoBuf;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// One die as rolled, and whether the player kept it for the next roll.
    /// </summary>
    [ProtoContract]
    public class Roll
    {
        [ProtoMember(1)]
        public int Die { get; set; }

        [ProtoMember(2)]
        public bool Kept { get; set; }
    }
}
