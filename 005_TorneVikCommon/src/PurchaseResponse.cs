using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// The outcome of a store purchase; the client reads only the envelope's error.
    /// </summary>
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class PurchaseResponse
    {
    }
}
