/*
 * Adds a desktop test for Platform values and lists the primary platforms.
 */
namespace TorneVik.Common {
    public static class PlatformExtensions
    {
        public static bool IsDesktop(this Platform platform) {
            // Only Windows and Mac count.
            return platform == Platform.Windows || platform == Platform.Mac;
        }

        public static Platform[] PrimaryPlatforms = {Platform.All, Platform.iOS, Platform.Android, Platform.Facebook};
    }
}
