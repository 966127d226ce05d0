using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// The downloadable content manifest and its version.
    /// </summary>
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class GetContentResponse
    {
        [ProtoMember(1)]
        public List<ContentItem> Content { get; set; }

        [ProtoMember(2)]
        public string Version { get; set; }
    }
}
