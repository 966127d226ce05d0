using System;
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// An event shown in the events list, with the text and link of its details page.
    /// </summary>
    [ProtoContract]
    public class EventModel
    {
        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public string Title { get; set; }

        [ProtoMember(3)]
        public string Subtitle { get; set; }

        [ProtoMember(4)]
        public DateTime EndTime { get; set; }

        [ProtoMember(5)]
        public string DetailsPageDescription { get; set; }

        [ProtoMember(6)]
        public string DetailsPageButtonText { get; set; }

        [ProtoMember(7)]
        public string DetailsPageButtonDeepLinkUrl { get; set; }

        [ProtoMember(8)]
        public string IconUrl { get; set; }

        [ProtoMember(9)]
        public string ButtonText { get; set; }

        [ProtoMember(10)]
        public string DeepLinkUrl { get; set; }
    }
}
