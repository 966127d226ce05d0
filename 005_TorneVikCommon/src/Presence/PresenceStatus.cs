using ProtoBuf;

namespace TorneVik.Common.Presence
{
    /// <summary>
    /// Unknown = 0 is what an unset value reads as; None (1) is an explicit report that the user
    /// has no presence.
    /// </summary>
    [JsonNumeric]
    [ProtoContract]
    public enum PresenceStatus
    {
        [ProtoEnum]
        Unknown = 0,

        /// <summary>
        /// Absence of presence
        /// </summary>
        [ProtoEnum]
        None,
        /// <summary>
        /// There is presence, but the user
        ///   doesn't want games at that moment.
        /// </summary>
        [ProtoEnum]
        Yellow,


        /// <summary>
        /// There is presence, and the user
        ///   is interested in playing [now].
        /// </summary>
        [ProtoEnum]
        Green,

        Online = Green,
        Offline = Yellow

    }
}
