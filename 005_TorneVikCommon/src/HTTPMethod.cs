/*
 * Protobuf enum of HTTP verbs numbered 0 to 5; the uppercase members are aliases sharing those
 * values, so POST is also 2.
 */
using ProtoBuf;

namespace TorneVik.Common
{
  [ProtoContract]
  public enum HttpMethod {
    [ProtoEnum]
    Get = 0,
    [ProtoEnum]
    Head = 1,
    [ProtoEnum]
    Post = 2,
    [ProtoEnum]
    Put = 3,
    [ProtoEnum]
    Delete = 4,
    [ProtoEnum]
    Patch = 5,
    GET = Get,
    POST = Post,
    PUT = Put,
    DELETE = Delete
  }
}
