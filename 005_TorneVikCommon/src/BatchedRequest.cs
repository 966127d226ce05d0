using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// One request inside a batch: its route, HTTP method and serialized body.
    /// </summary>
    [ProtoContract]
    public class BatchedRequest
    {
        [ProtoMember(1)]
        public string MethodName { get; set; }

        [ProtoMember(2)]
        public HttpMethod Method { get; set; }

        [ProtoMember(3)]
        public List<byte> Content { get; set; }
    }
}
