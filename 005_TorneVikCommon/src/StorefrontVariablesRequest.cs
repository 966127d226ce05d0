using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// Asks for the in-app products; it carries no fields the client sets.
    /// </summary>
    [ProtoContract]
    public class StorefrontVariablesRequest : Request
    {
    }
}
