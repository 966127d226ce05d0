/*
 * Describes a single commodity for protobuf-net transport; each tagged property is written under
 * its fixed member number, so those numbers must stay unchanged for sender and receiver to read
 * the same data.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    [ProtoContract]
    public class BasicCommodityInfo
    {
        /// <summary>
        /// Sets only id and name; every other property stays null or false until assigned.
        /// </summary>
        public BasicCommodityInfo(int commodityId, string name)
        {
            CommodityId = commodityId;
            CommodityName = name;
        }

        public BasicCommodityInfo()
        {}

        [ProtoMember(1)]
        public int CommodityId { get; set; }
        [ProtoMember(2)]
        public string CommodityName { get; set; }
        [ProtoMember(3)]
        public string CommodityMappedType { get; set; }
        [ProtoMember(4)]
        public int? CommodityMappedValue { get; set; }
        [ProtoMember(5)]
        public string CommodityKey { get; set; }
        [ProtoMember(6)]
        public string CategoryKey { get; set; }
        [ProtoMember(7)]
        public bool IsConsumable { get; set; }
        [ProtoMember(8)]
        public int? Cap { get; set; }
        [ProtoMember(9)]
        public int? RechargeAmount { get; set; }
        [ProtoMember(10)]
        public TimeSpan? RechargeTime { get; set; }

        /// <summary>
        /// Has no ProtoMember tag, so protobuf-net leaves it out of the serialized message.
        /// </summary>
        public Dictionary<string, object> Metadata { get; set; }
    }
}
