/*
 * Holds sit-and-go player entries plus a version string as a protobuf contract marked for
 * Response<>.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class SitAndGoPlayerEntriesModel
    {
        [ProtoMember(1)]
        public List<SitAndGoPlayerModel> Entries { get; set; }

        [ProtoMember(2)]
        public string Version { get; set; }
    }
}
