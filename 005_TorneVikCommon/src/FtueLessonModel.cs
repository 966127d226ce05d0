using System.Collections.Generic;

namespace TorneVik.Common
{
    [ProtoBuf.ProtoContract]
    public class FtueLessonModel
    {
        /// <summary>
        /// Without a ProtoMember attribute, Id is not serialized, so lessons arrive with Id zero.
        /// </summary>
        public int Id { get; set; }

    }
    [ProtoBuf.ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class FtueLessonsResponse
    {
        [ProtoBuf.ProtoMember(1)]
        public List<FtueLessonModel> Lessons { get; set; }
    }
}
