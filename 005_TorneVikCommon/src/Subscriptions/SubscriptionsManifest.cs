using ProtoBuf;

namespace TorneVik.Common.Subscriptions
{
    /// <summary>
    /// Known to the serializers' type model; no field of it is read or written.
    /// </summary>
    [ProtoContract]
    public class SubscriptionsManifest
    {
    }
}
