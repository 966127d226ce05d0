/*
 * Protobuf request carrying raw image bytes in field 1.
 */
using ProtoBuf;

namespace TorneVik.Common
{
    [ProtoContract]
    public class ImageUpload : Request
    {
        [ProtoMember(1)]
        public byte[] ImageStream { get; set; }
    }
}
