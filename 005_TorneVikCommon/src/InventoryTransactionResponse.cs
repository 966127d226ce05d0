using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// The user's inventory after a transaction, and the adjustments it made.
    /// </summary>
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class InventoryTransactionResponse
    {
        [ProtoMember(1)]
        public InventoryResponse Inventory { get; set; }

        [ProtoMember(2)]
        public InventoryAdjustmentDto Adjustments { get; set; }
    }
}
