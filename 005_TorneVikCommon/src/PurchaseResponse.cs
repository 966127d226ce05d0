using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// The outcome of a store purchase: the inventory transaction it made.
    /// </summary>
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class PurchaseResponse
    {
        [ProtoMember(1)]
        public InventoryTransactionResponse TransactionResponse { get; set; }
    }
}
