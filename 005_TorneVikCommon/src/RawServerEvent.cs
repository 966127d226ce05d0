using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// An event sent on a channel; Base64Data holds the serialized event of the given type.
    /// </summary>
    [ProtoContract]
    public class RawServerEvent
    {
        [ProtoMember(1)]
        public string Channel { get; set; }

        [ProtoMember(2)]
        public string Type { get; set; }

        [ProtoMember(3)]
        public string Base64Data { get; set; }
    }
}
