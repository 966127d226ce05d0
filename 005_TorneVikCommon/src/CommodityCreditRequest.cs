using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// Adds (or, with a negative quantity, takes) a commodity to a user's inventory, recorded in
    /// the ledger under the given entry type and transaction id.
    /// </summary>
    [ProtoContract]
    public class CommodityCreditRequest : Request
    {
        [ProtoMember(1)]
        public int UserId { get; set; }

        [ProtoMember(2)]
        public string CommodityKey { get; set; }

        [ProtoMember(3)]
        public int Quantity { get; set; }

        [ProtoMember(4)]
        public LedgerEntryTypeDto LedgerEntryType { get; set; }

        [ProtoMember(5)]
        public ReferenceType ReferenceType { get; set; }

        [ProtoMember(6)]
        public InventoryItemType ItemType { get; set; }

        [ProtoMember(7)]
        public string TransactionId { get; set; }

        [ProtoMember(8)]
        public string Memo { get; set; }
    }
}
