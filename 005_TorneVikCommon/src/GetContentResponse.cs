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
        /// <summary>
        /// An empty list is not sent on the wire, so it starts empty rather than null.
        /// </summary>
        public GetContentResponse()
        {
            Content = new List<ContentItem>();
        }

        [ProtoMember(1)]
        public List<ContentItem> Content { get; set; }

        [ProtoMember(2)]
        public string Version { get; set; }
    }
}
