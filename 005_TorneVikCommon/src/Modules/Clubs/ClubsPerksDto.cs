/*
 * Protobuf contract holding club level DTOs keyed by int, tagged for wrapping in Response<>.
 */
using System.Collections.Generic;

namespace TorneVik.Common.Modules.Clubs
{
    [ProtoBuf.ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class ClubsPerksDto
    {
        [ProtoBuf.ProtoMember(1)]
        public Dictionary<int, ClubLevelDto> Levels { get; set; }
    }
}
