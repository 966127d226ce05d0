using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// Everything a finished game paid, with the bonuses listed apart from the base rewards.
    /// </summary>
    [ProtoContract]
    public class EndGameRewardSummaryDto : BaseEndGameRewardDto
    {
        [ProtoMember(101)]
        public List<GrantedLineItemAdjustmentDto> Bonuses { get; set; }
    }
}
