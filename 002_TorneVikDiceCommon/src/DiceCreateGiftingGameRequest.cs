using ProtoBuf;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// A game against a chosen friend where the winner takes the gifted commodity.
    /// </summary>
    [ProtoContract]
    public class DiceCreateGiftingGameRequest : DiceCreateGameRequestBase
    {
        [ProtoMember(201)]
        public int? OpponentUserId { get; set; }

        [ProtoMember(202)]
        public string CommodityKey { get; set; }

        public override DiceGameCreateRequest ToDiceGameCreateRequest(int userId)
        {
            DiceGameCreateRequest req = base.ToDiceGameCreateRequest(userId);
            req.OpponentUserId = OpponentUserId;
            req.GiftCommodityKey = CommodityKey;
            return req;
        }
    }
}
