using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// A file attached to a message, by URL.
    /// </summary>
    [ProtoContract]
    public class Attachment
    {
        [ProtoMember(1)]
        public string Url { get; set; }

        [ProtoMember(2)]
        public string MimeType { get; set; }
    }
}
