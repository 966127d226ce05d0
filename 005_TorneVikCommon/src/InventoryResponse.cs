using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// The user's inventory as line items by commodity key.
    /// </summary>
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class InventoryResponse
    {
        [ProtoMember(1)]
        public Dictionary<string, UserInventoryLineItemDto> OwnedItems { get; set; }
    }
}
