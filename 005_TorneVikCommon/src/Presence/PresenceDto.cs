using ProtoBuf;

namespace TorneVik.Common.Presence
{
    /// <summary>
    /// A user's online presence.
    /// </summary>
    [ProtoContract]
    public class PresenceDto
    {
        [ProtoMember(1)]
        public PresenceStatus Status { get; set; }
    }
}
