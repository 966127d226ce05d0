/*
 * Records a buff one user holds. It links back to the commodity, category and type it came from
 * and carries a LedgerEntryType value.
 */
using System;

namespace TorneVik.Common.Modules.Buffs
{
    /// <summary>
    /// A buff a user holds until it expires.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class UserBuffDto
    {
        [ProtoBuf.ProtoMember(1)]
        public string Id { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public string CommodityKey { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public string Category { get; set; }
        [ProtoBuf.ProtoMember(4)]
        public string Type { get; set; }
        [ProtoBuf.ProtoMember(5)]
        public LedgerEntryType LedgerEntryType { get; set; }
        /// <summary>
        /// Null leaves the buff without an expiry time.
        /// </summary>
        [ProtoBuf.ProtoMember(6)]
        public DateTime? Expiry { get; set; }
    }
}
