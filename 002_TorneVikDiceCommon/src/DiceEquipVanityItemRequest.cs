/*
 * Request to equip one vanity item, named by its commodity key.
 */
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public class DiceEquipVanityItemRequest : Request
    {
        [ProtoMember(101)]
        public string CommodityKey { get; set; }
    }
}
