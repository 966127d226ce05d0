using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// Known to the serializers' type model; no field of it is read or written.
    /// </summary>
    [ProtoContract]
    public class TournamentEntryRequest
    {
    }
}
