/*
 * Static app settings: flags set at startup, read-only facts from the environment and device, and
 * user options stored as 0 or 1 ints in PlayerPrefs under "Settings." keys. Options default to on,
 * except PromotedBuddiesActivated. ClearAllData wipes the preferences and the saved files.
 */
using System;
using System.IO;
using TorneVik.Client.Services;
using UnityEngine;

namespace Dice.Client
{
    /// <summary>
    /// App-wide settings: how the app was started (set by Bootstrap) and the user's options, which
    /// are kept in PlayerPrefs.
    /// </summary>
    public static class AppConfig
    {
        /// <summary>
        /// Plain static properties last only for the current process and are never persisted.
        /// </summary>
        public static bool IsTorneVikServicesInitialized { get; set; }

        public static Bootstrap.ServerConfig CurrentServiceConfig { get; set; }

        public static bool PreferBots { get; set; }

        public static bool IsUnitTest { get; set; }

        public static bool IsRunningOnBuildAgent
        {
            // True when the CI environment variable holds any non-empty value.
            get { return !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("CI")); }
        }

        public static string AppVersion
        {
            get { return UnityDeviceInfo.GetAppVersion(false); }
        }

        public static bool IsAudioEnabled
        {
            get { return GetBool("Settings.Audio", true); }
            set { SetBool("Settings.Audio", value); }
        }

        public static bool IsMusicEnabled
        {
            get { return GetBool("Settings.Music", true); }
            set { SetBool("Settings.Music", value); }
        }

        public static bool IsNotificationSoundEnabled
        {
            get { return GetBool("Settings.NotificationSound", true); }
            set { SetBool("Settings.NotificationSound", value); }
        }

        public static bool AreScratchersEnabled
        {
            get { return GetBool("Settings.Scratchers", true); }
            set { SetBool("Settings.Scratchers", value); }
        }

        public static bool IsPresenceEnabled
        {
            get { return GetBool("Settings.Presence", true); }
            set { SetBool("Settings.Presence", value); }
        }

        public static bool PromotedBuddiesActivated
        {
            get { return GetBool("Settings.PromotedBuddies", false); }
            set { SetBool("Settings.PromotedBuddies", value); }
        }

        /// <summary>
        /// Forgets every saved preference and every file the app has written.
        /// </summary>
        public static void ClearAllData()
        {
            PlayerPrefs.DeleteAll();
            // Saved at once so the wipe persists even if the app is killed before Unity's own
            // save.
            PlayerPrefs.Save();
            if (Directory.Exists(IOUtility.PersistentDataPath))
            {
                // Deletes files in all subfolders but leaves the folders themselves; a file that
                // cannot be deleted throws and stops the remaining deletes.
                foreach (var file in Directory.GetFiles(IOUtility.PersistentDataPath, "*", SearchOption.AllDirectories))
                {
                    File.Delete(file);
                }
            }
        }

        private static bool GetBool(string key, bool defaultValue)
        {
            // Only a stored 1 reads as true; any other stored int reads as false, and a missing
            // key yields the default.
            return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
        }

        private static void SetBool(string key, bool value)
        {
            // Does not call PlayerPrefs.Save, so the value is written to disk when Unity next
            // saves.
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }
    }
}
