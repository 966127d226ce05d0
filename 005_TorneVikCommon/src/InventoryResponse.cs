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
        /// <summary>
        /// An empty map is not sent on the wire, so it starts empty rather than null.
        /// </summary>
        public InventoryResponse()
        {
            OwnedItems = new Dictionary<string, UserInventoryLineItemDto>();
        }

        [ProtoMember(1)]
        public Dictionary<string, UserInventoryLineItemDto> OwnedItems { get; set; }
    }
}
