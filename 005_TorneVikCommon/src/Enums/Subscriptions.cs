namespace TorneVik.Common.Enums
{
    [ProtoBuf.ProtoContract]
    [System.Flags]
    public enum SubscriptionFlags
    {
        [ProtoBuf.ProtoEnum]
        None = 0,
        [ProtoBuf.ProtoEnum]
        Trial = 1
    }

    /// <summary>
    /// Bits combine; for example OneTime with Removeable is 1 | 4 = 5.
    /// </summary>
    [ProtoBuf.ProtoContract]
    [System.Flags]
    public enum SubscriptionGrantFlags
    {
        /// <summary>
        /// None has the implicit value zero, the empty set of flags.
        /// </summary>
        [ProtoBuf.ProtoEnum]
        None,
        [ProtoBuf.ProtoEnum]
        OneTime = 1 << 0,
        [ProtoBuf.ProtoEnum]
        AllowOnReactivate = 1 << 1,
        [ProtoBuf.ProtoEnum]
        Removeable = 1 << 2, // used with one time only
        [ProtoBuf.ProtoEnum]
        Upgradeable = 1 << 3, // used to indicate that perks can be replaced by another plan's perk
    }
}
