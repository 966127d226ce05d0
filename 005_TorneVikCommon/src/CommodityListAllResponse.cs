using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// The in-app products; the client reads none of its fields.
    /// </summary>
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class CommodityListAllResponse
    {
    }
}
