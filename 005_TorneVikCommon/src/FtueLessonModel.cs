/*
 * Protobuf contracts for lessons: each FtueLessonModel carries a screen trigger, a priority,
 * player-level and days-since-install limits, a minimum client version, an intro image and a list
 * of slides, and FtueLessonsResponse wraps the list of lessons sent back.
 */
using System.Collections.Generic;

namespace TorneVik.Common
{
    [ProtoBuf.ProtoContract]
    public class FtueLessonModel
    {
        /// <summary>
        /// Without a ProtoMember attribute, Id is not serialized, so lessons arrive with Id null.
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// ProtoMember numbers are the wire tags, so changing one breaks reading of data written
        /// with the old number.
        /// </summary>
        [ProtoBuf.ProtoMember(2)]
        public string Name { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public ScreenTrigger ScreenTrigger { get; set; }
        [ProtoBuf.ProtoMember(4)]
        public int Priority { get; set; }
        [ProtoBuf.ProtoMember(5)]
        public int MinPlayerLevel { get; set; }
        [ProtoBuf.ProtoMember(6)]
        public int MaxDaysSinceInstall { get; set; }
        [ProtoBuf.ProtoMember(7)]
        public string IntroImageUrl { get; set; }
        [ProtoBuf.ProtoMember(8)]
        public string MinClientVersion { get; set; }
        [ProtoBuf.ProtoMember(9)]
        public List<FtueLessonSlideModel> Slides { get; set; }

    }
    [ProtoBuf.ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class FtueLessonsResponse
    {
        [ProtoBuf.ProtoMember(1)]
        public List<FtueLessonModel> Lessons { get; set; }
    }
}
