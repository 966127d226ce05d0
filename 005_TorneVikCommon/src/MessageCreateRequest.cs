using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// Declares no members of its own, so it carries only what it inherits from Request.
    /// </summary>
    [ProtoContract]
    public class MessageCreateRequest : Request
    {
    }
}
