using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// An item of downloadable content: its name, where its bundle is and its thumbnails.
    /// </summary>
    [ProtoContract]
    public class ContentItem
    {
        [ProtoMember(1)]
        public string Item { get; set; }

        [ProtoMember(2)]
        public string Url { get; set; }

        [ProtoMember(3)]
        public string ThumbnailSmallUrl { get; set; }

        [ProtoMember(4)]
        public string ThumbnailMediumUrl { get; set; }

        [ProtoMember(5)]
        public string ThumbnailLargeUrl { get; set; }
    }
}
