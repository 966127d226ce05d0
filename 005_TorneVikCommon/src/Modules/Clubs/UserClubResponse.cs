/*
 * Protobuf payload that pairs a club with its configs, tagged for wrapping in Response<>.
 */
namespace TorneVik.Common.Modules.Clubs
{
    [ProtoBuf.ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class UserClubResponse
    {
        [ProtoBuf.ProtoMember(1)]
        public ClubDto Club { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public ClubConfigsDto Configs { get; set; }
    }
}
