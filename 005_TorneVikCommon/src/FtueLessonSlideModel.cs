/*
 * Defines the protobuf wire shape of one onboarding lesson slide: an id, its position, its text,
 * an image and an action link.
 */
namespace TorneVik.Common
{
    /// <summary>
    /// One slide of an onboarding lesson, shown in Sequence order.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class FtueLessonSlideModel
    {
        /// <summary>
        /// Field numbers, not property names, identify each value on the wire, so renumbering a
        /// member breaks reading data written with the old numbers.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public string Id { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public int Sequence { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public string Title { get; set; }
        [ProtoBuf.ProtoMember(4)]
        public string Body { get; set; }
        [ProtoBuf.ProtoMember(5)]
        public string ImageUrl { get; set; }
        [ProtoBuf.ProtoMember(6)]
        public string ActionUrl { get; set; }
    }
}
