/*
 * Carries one collectible over protobuf: its name, quote, rarity and foil flag, the commodity key
 * it is stocked under and how many the player owns.
 */
using ProtoBuf;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public class DmcCollectibleDto
    {
        [ProtoMember(1)]
        public string Name { get; set; }

        [ProtoMember(2)]
        public string Quote { get; set; }

        [ProtoMember(3)]
        public int Rarity { get; set; }

        [ProtoMember(4)]
        public bool IsFoil { get; set; }

        [ProtoMember(5)]
        public string CommodityKey { get; set; }

        [ProtoMember(6)]
        public int QuantityOwned { get; set; }
    }
}
