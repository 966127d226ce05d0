using System;
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// A commodity the user holds, and how many.
    /// </summary>
    [ProtoContract]
    public class InventoryInfo : BasicCommodityInfo
    {
        [ProtoMember(101)]
        public int Quantity { get; set; }

        [ProtoMember(102)]
        public DateTime? RechargeStartTime { get; set; }

        [ProtoMember(103)]
        public DateTime? ModifiedDate { get; set; }
    }
}
