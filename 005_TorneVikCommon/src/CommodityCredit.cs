/*
 * Carries one credited commodity between server and client as a protobuf-net contract. Each
 * property's wire tag is the number in its ProtoMember attribute, so a tag must never be reused or
 * renumbered once messages built with it are in use.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// A commodity credited to a user.
    /// </summary>
    [ProtoContract]
    public class CommodityCredit : ICommodityCredit
    {
        [ProtoMember(1)]
        public CommodityItemType ItemType { get; set; }

        [ProtoMember(2)]
        public int? MappedValue { get; set; }

        [ProtoMember(3)]
        public string MappedType { get; set; }

        [ProtoMember(4)]
        public int CommodityId { get; set; }

        [ProtoMember(5)]
        public string CommodityKey { get; set; }

        [ProtoMember(6)]
        public string CategoryKey { get; set; }

        [ProtoMember(7)]
        public int CommodityCategoryId { get; set; }

        [ProtoMember(8)]
        public string CommodityCategoryName { get; set; }

        [ProtoMember(9)]
        public string Name { get; set; }

        [ProtoMember(10)]
        public int Quantity { get; set; }

        /// <summary>
        /// This property has no ProtoMember, so protobuf serialization skips it and it arrives null
        /// on the receiving side whatever the sender held.
        /// </summary>
        public Dictionary<string, object> Metadata { get; set; }

        [ProtoMember(11)]
        public bool IsConsumable { get; set; }
    }
}
