/*
 * Protobuf message holding a list of granted reward adjustments (field 1) and a reward inbox id
 * string (field 2).
 */
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public class BaseEndGameRewardDto
    {
        [ProtoMember(1)]
        public List<GrantedLineItemAdjustmentDto> Rewards { get; set; }

        [ProtoMember(2)]
        public string RewardInboxId { get; set; }
    }
}
