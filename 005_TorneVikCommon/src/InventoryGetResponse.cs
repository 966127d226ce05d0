using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// The user's whole inventory, one entry per commodity held.
    /// </summary>
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class InventoryGetResponse
    {
        /// <summary>
        /// An empty list is not sent on the wire, so it starts empty rather than null.
        /// </summary>
        public InventoryGetResponse()
        {
            Items = new List<InventoryInfo>();
        }

        [ProtoMember(1)]
        public List<InventoryInfo> Items { get; set; }
    }
}
