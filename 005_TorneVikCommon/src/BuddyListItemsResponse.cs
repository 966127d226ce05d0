/*
 * Protobuf contract that carries buddy-list entries in field 1; Items has no default and starts
 * null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class BuddyListItemsResponse
    {
        [ProtoMember(1)]
        public List<BuddyListItem> Items { get; set; }
    }
}
