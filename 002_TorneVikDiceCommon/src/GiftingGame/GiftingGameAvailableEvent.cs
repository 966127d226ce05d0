using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common.GiftingGame
{
    /// <summary>
    /// Raised when the player holds a duplicate that can be given away in a gifting game.
    /// </summary>
    [ProtoContract]
    [ServerEventData]
    public class GiftingGameAvailableEvent : IDomainEvent
    {
        [ProtoMember(1)]
        public string CommodityKey { get; set; }
    }
}
