using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// The active events and marquees, and the version they belong to.
    /// </summary>
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class EventsResponse
    {
        [ProtoMember(1)]
        public List<EventModel> Events { get; set; }

        [ProtoMember(2)]
        public List<MarqueeModel> Marquees { get; set; }

        [ProtoMember(3)]
        public string Version { get; set; }
    }
}
