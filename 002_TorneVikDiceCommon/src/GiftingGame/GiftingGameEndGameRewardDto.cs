/*
 * Extends the base end-game reward with the gift line item of a gifting game.
 */
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common.GiftingGame
{
    [ProtoContract]
    public class GiftingGameEndGameRewardDto : BaseEndGameRewardDto
    {
        [ProtoMember(101)]
        public LineItemAdjustmentDto Gift { get; set; }
    }
}
