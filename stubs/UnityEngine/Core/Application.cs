// Stands in for the Unity engine: Application, facts about the running player and this machine.
// persistentDataPath is ~/.config/unity3d/<company>/<product> unless UNITY_PERSISTENT_DATA_PATH names a folder.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static partial class Application
    {
        /// <summary>
        /// Fixed answers stand in for what Unity reads from the build and the device: isEditor is
        /// always false and internetReachability always reports a local network connection, where
        /// Unity reports the device's real state.
        /// </summary>
        private const string companyName = "DefaultCompany";

        public static string productName
        {
            get { return "Dice"; }
        }

        // The player settings' bundle version: the newest feature gate in Bootstrap (DiceUXV5) is 5.0.
        public static string version
        {
            get { return "5.0.0"; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static bool isShowingSplashScreen
        {
            get { return false; }
        }

        public static RuntimePlatform platform
        {
            get
            {
                return RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? RuntimePlatform.WindowsPlayer
                    : RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? RuntimePlatform.OSXPlayer
                    : RuntimePlatform.LinuxPlayer;
            }
        }

        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static StackTraceLogType stackTraceLogType { get; set; }

        public static string dataPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, productName + "_Data"); }
        }

        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "unity3d", companyName, productName);
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string temporaryCachePath
        {
            get
            {
                var path = Path.Combine(persistentDataPath, "Cache");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        // The player that runs the frame loop listens here and stops.
        public static event Action quitting;

        /// <summary>
        /// Only raises quitting. Unlike Unity, scripts get no OnApplicationQuit message here, and
        /// the process does not exit unless a listener ends it.
        /// </summary>
        public static void Quit()
        {
            if (quitting != null)
            {
                quitting();
            }
        }

        // There is no browser: the URL that would open is printed.
        public static void OpenURL(string url)
        {
            Debug.Log("Opening URL " + url);
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum StackTraceLogType
    {
        None,
        ScriptOnly,
        Full
    }
}
