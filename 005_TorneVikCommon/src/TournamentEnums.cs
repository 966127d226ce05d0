/*
 * Defines numeric enums for tournaments: sub-type, kind, lifecycle status, price category and
 * prize category. Each begins with Unknown at 0, so an unset field reads as Unknown. The other
 * members take sequential values.
 */
using ProtoBuf;

namespace TorneVik.Common
{
    [JsonNumeric]
    [ProtoContract]
    public enum TournamentSubType
    {
        [ProtoEnum]
        Unknown = 0,

        [ProtoEnum]
        Standard,

        [ProtoEnum]
        Championship,
        /// <summary>
        /// Free follows Championship, so it is 3.
        /// </summary>
        Free
    }

    [JsonNumeric]
    [ProtoContract]
    public enum TournamentType
    {
        [ProtoEnum]
        Unknown = 0,

        [ProtoEnum]
        Daily,

        [ProtoEnum]
        Weekly,

        [ProtoEnum]
        Monthly,

        /// <summary>
        /// Setting error to true on Obsolete makes any reference to Leveled fail to compile.
        /// Leveled still occupies 4, which keeps Premium at 5.
        /// </summary>
        [System.Obsolete("used in skeeball only", true)]
        Leveled,

        [ProtoEnum]
        Premium,
        BigTop,
        Deluxe,
        FreeDaily,
        FreemiumDaily,
        HSPremiumTier,
        PremiumSitAndGo,
        Pro,
        /// <summary>
        /// The upper-case names are aliases sharing the values 1, 2, 3 and 5. Converting such a
        /// value back to a name may give either spelling.
        /// </summary>
        DAILY = Daily,
        WEEKLY = Weekly,
        MONTHLY = Monthly,
        PREMIUM = Premium
    }

    [JsonNumeric]
    [ProtoContract]
    public enum TournamentStatus
    {
        [ProtoEnum]
        Unknown = 0,

        [ProtoEnum]
        Pending,

        [ProtoEnum]
        Active,

        [ProtoEnum]
        Deactivated,

        [ProtoEnum]
        Ended,

        [ProtoEnum]
        Archived,
        /// <summary>
        /// Completed (6) and Final (7) follow Archived (5) as distinct values.
        /// </summary>
        Completed,
        Final
    }

    [JsonNumeric]
    [ProtoContract]
    public enum TournamentPriceCategory
    {
        [ProtoEnum]
        Unknown = 0,

        [ProtoEnum]
        Free,

        [ProtoEnum]
        Entry,

        [ProtoEnum]
        Reentry
    }

    /// <summary>
    /// The category of the prize determines how the prize should be displayed (e.g. in a gold medal
    /// outline, a silver medal outline, a bronze medal outline, or a yellow ribbon)
    /// </summary>
    [JsonNumeric]
    [ProtoContract]
    public enum TournamentPrizeCategory
    {
        [ProtoEnum]
        Unknown = 0,

        /// <summary>
        /// None (1) is distinct from Unknown (0), so a category can be set explicitly to no prize.
        /// </summary>
        [ProtoEnum]
        None,

        [ProtoEnum]
        Grand,

        [ProtoEnum]
        Place,

        [ProtoEnum]
        HonorableMention
    }
}
