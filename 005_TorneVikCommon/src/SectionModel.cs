using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// A titled section of content, shown in Order.
    /// </summary>
    [ProtoContract]
    public class SectionModel
    {
        [ProtoMember(1)]
        public string Title { get; set; }

        [ProtoMember(2)]
        public SectionContentModel Content { get; set; }

        [ProtoMember(3)]
        public int Order { get; set; }

        [ProtoMember(4)]
        public string Metadata { get; set; }
    }
}
