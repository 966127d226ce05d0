using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// Uploads a file to attach to a message.
    /// </summary>
    [ProtoContract]
    public class AttachmentCreateRequest
    {
        [ProtoMember(1)]
        public string Base64Payload { get; set; }

        [ProtoMember(2)]
        public string MimeType { get; set; }
    }
}
