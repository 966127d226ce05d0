using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// An event sent to one user; Base64Data holds the serialized event of the given type.
    /// </summary>
    [ProtoContract]
    public class ServerEvent
    {
        [ProtoMember(1)]
        public int UserId { get; set; }

        [ProtoMember(2)]
        public string Type { get; set; }

        [ProtoMember(3)]
        public string Base64Data { get; set; }
    }
}
