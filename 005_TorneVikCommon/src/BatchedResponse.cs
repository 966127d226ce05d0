/*
 * Response whose payload is a list of byte arrays, serialized through protobuf.
 */
using System.Collections.Generic;
using ProtoBuf;
namespace TorneVik.Common
{
    [ProtoContract]
    public class BatchedResponse : Response<List<byte[]>>
    {
    }
}
