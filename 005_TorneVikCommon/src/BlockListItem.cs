using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// A user on the blocked list.
    /// </summary>
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class BlockListItem
    {
        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public string PictureUrlMedium { get; set; }
    }
}
