/*
 * Holds string constants naming the general club newsfeed item kinds. Each value equals its
 * constant's name.
 */
namespace TorneVik.Common.Modules.ClubNewsfeed
{
    public static class GeneralClubNewsfeedItemTypes
    {
        public const string Unknown = "Unknown";
        public const string MemberJoin = "MemberJoin";
        public const string MemberLeave = "MemberLeave";
        public const string MemberPromotion = "MemberPromotion";
    }
}
