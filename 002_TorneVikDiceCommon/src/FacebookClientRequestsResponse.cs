/*
 * Wraps a list of client requests as a protobuf message that ProtobufGenericType pairs with
 * Response<>.
 */
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class FacebookClientRequestsResponse
    {
        [ProtoMember(1)]
        public List<FacebookClientRequest> Requests { get; set; }
    }
}
