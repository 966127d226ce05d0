using System.Globalization;
using TorneVik.Common;
using UnityEngine;

namespace TorneVik.Client.Services
{
    /// <summary>
    /// Device info read from the engine: platform, store, OS, device model, app version and locale.
    /// </summary>
    public class UnityDeviceInfo : DeviceInfo
    {
        public UnityDeviceInfo(int game, string bundle, BuildType buildType)
        {
            Game = game;
            Bundle = bundle;
            BuildType = buildType;
            Version = GetAppVersion(false);
            Locale = GetLocale();
            OS = SystemInfo.operatingSystem;
            Device = SystemInfo.deviceModel;

            switch (Application.platform)
            {
                case RuntimePlatform.IPhonePlayer:
                    Platform = Platform.iOS;
                    PlatformStore = PlatformStore.AppleAppStore;
                    break;
                case RuntimePlatform.Android:
                    Platform = Platform.Android;
                    PlatformStore = PlatformStore.GoogleCheckout;
                    break;
                case RuntimePlatform.WindowsPlayer:
                case RuntimePlatform.WindowsEditor:
                    Platform = Platform.Windows;
                    break;
                case RuntimePlatform.OSXPlayer:
                case RuntimePlatform.OSXEditor:
                    Platform = Platform.Mac;
                    break;
                default:
                    Platform = Platform.Linux;
                    break;
            }
        }

        /// <summary>
        /// A language chosen in the settings replaces the device locale sent to the server.
        /// </summary>
        public void OverrideLanguage(string language)
        {
            Locale = language;
        }

        /// <summary>
        /// The player's bundle version; the engine knows no separate build number, so
        /// includeBuildNumber changes nothing.
        /// </summary>
        public static string GetAppVersion(bool includeBuildNumber)
        {
            return Application.version;
        }

        /// <summary>
        /// The device locale in "en_US" form; empty when the device reports none.
        /// </summary>
        public static string GetLocale()
        {
            return CultureInfo.CurrentCulture.Name.Replace('-', '_');
        }
    }
}
