using ProtoBuf;
using TorneVik.Common.PrizeBoxes;

namespace TorneVik.Dice.Common.GiftingGame
{
    /// <summary>
    /// The gift a player puts up in a gifting game: a commodity, or a prize box.
    /// </summary>
    [ProtoContract]
    public class GiftRewardDto
    {
        [ProtoMember(1)]
        public string CommodityKey { get; set; }

        [ProtoMember(2)]
        public int Quantity { get; set; }

        [ProtoMember(3)]
        public PrizeBoxDto PrizeBox { get; set; }
    }
}
