/*
 * Protobuf contract that carries block-list entries in field 1; Items has no default and stays
 * null until assigned.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class BlockListItemsResponse
    {
        [ProtoMember(1)]
        public List<BlockListItem> Items { get; set; }
    }
}
