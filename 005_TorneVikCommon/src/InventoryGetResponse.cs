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
        [ProtoMember(1)]
        public List<InventoryInfo> Items { get; set; }
    }
}
