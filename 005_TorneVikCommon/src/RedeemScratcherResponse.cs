/*
 * Defines two protobuf response payloads: the single inventory adjustment from redeeming a
 * scratcher, and a manifest that maps string keys to each key's inventory adjustment.
 */
using TorneVik.Common.RecurringChallenges;
using ProtoBuf;

namespace TorneVik.Common
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class RedeemScratcherResponse
    {
        [ProtoMember(1)]
        public InventoryAdjustmentDto Adjustments { get; set; }
    }

    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class ScratcherManifestResponse
    {
        [ProtoMember(1)]
        public System.Collections.Generic.Dictionary<string, InventoryAdjustmentDto> ScratcherInventoryAdjustments { get; set; }
    }
}
