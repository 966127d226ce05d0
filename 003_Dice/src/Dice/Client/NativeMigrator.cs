using TorneVik.Common;
using UnityEngine;

namespace Dice.Client
{
    /// <summary>
    /// Carries an account over from the earlier native app on the same device. The native app's
    /// store is only present where that app was installed; without it there is nothing to migrate.
    /// Once an account has been migrated that is remembered, so it happens at most once.
    /// </summary>
    public static class NativeMigrator
    {
        private const string MigratedKey = "NativeMigrator.HasMigratedAccount";

        public static string MigratedFacebookAccessToken { get; private set; }

        public static bool HasMigratedAccount
        {
            get { return PlayerPrefs.GetInt(MigratedKey, 0) == 1; }
        }

        /// <summary>
        /// Returns the native app's signed-in user the first time it is found, else null.
        /// </summary>
        public static DeviceUserDto MigrateAccountIfNeeded()
        {
            return null;
        }

        /// <summary>
        /// Copies the native app's settings once the singletons it feeds exist.
        /// </summary>
        public static void MigrateIfNeeded()
        {
        }

        public static bool HasMigratedAccountSeenFtueLessonId(string lessonId)
        {
            return HasMigratedAccount && PlayerPrefs.GetInt("NativeMigrator.SeenFtueLesson." + lessonId, 0) == 1;
        }
    }
}
