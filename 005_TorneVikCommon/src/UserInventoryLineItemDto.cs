using System;
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// How many of a commodity the user holds, when that last changed and when it recharges.
    /// </summary>
    [ProtoContract]
    public class UserInventoryLineItemDto
    {
        [ProtoMember(1)]
        public int Count { get; set; }

        [ProtoMember(2)]
        public DateTime Modified { get; set; }

        [ProtoMember(3)]
        public DateTime? RechargeDate { get; set; }
    }
}
