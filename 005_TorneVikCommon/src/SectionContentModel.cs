/*
 * Protobuf contract that lists a section's content as event ids and game element models.
 */
using System.Collections.Generic;

namespace TorneVik.Common
{
    [ProtoBuf.ProtoContract]
    public class SectionContentModel
    {
        [ProtoBuf.ProtoMember(1)]
        public List<int> EventIds { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public List<GameElementModel> GameElements { get; set; }
    }
}
