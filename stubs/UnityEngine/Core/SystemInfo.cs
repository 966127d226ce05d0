// Stands in for the Unity engine: SystemInfo, facts about this machine.
using System;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static partial class SystemInfo
    {
        public static string operatingSystem
        {
            get { return RuntimeInformation.OSDescription; }
        }

        public static string deviceModel
        {
            get { return Environment.MachineName; }
        }
    }
}
