/*
 * Response body holding a list of reward line items for a tree climb, marked for the generic
 * Response type.
 */
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common.TreeClimb
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class TreeClimbRewardResponse
    {
        [ProtoMember(1)]
        public List<LineItemAdjustmentDto> Rewards { get; set; }
    }
}
