using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// An event sent to a club's members; Base64Data holds the serialized event of the given type.
    /// </summary>
    [ProtoContract]
    public class ClubEvent
    {
        [ProtoMember(1)]
        public string ClubId { get; set; }

        [ProtoMember(2)]
        public string Type { get; set; }

        [ProtoMember(3)]
        public string Base64Data { get; set; }
    }
}
