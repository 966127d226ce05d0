using ProtoBuf;
namespace TorneVik.Common
{
    /// <summary>
    /// The response envelope with its payload; the payload sits at field 101, after the shared
    /// fields of Response.
    /// </summary>
    [ProtoContract]
    public class Response<T> : Response
    {
        [ProtoMember(101)]
        public T Data { get; set; }
    }
}
