/*
 * Parses or builds a dotted version number and orders two versions by comparing their parts from
 * left to right.
 */
using System;
using System.Linq;

namespace TorneVik.Client.Services
{
    /// <summary>
    /// Dotted version number ("4.24.1") compared part by part; missing parts count as 0.
    /// </summary>
    public class ClientVersion
    {
        private readonly int[] _parts;

        public ClientVersion(int major, int minor, int build = 0)
        {
            _parts = new[] { major, minor, build };
            VersionString = string.Join(".", _parts.Select(p => p.ToString()).ToArray());
        }

        public ClientVersion(string version)
        {
            VersionString = version;
            // int.Parse throws on any part that is not a plain integer, so "4.24.1-beta" or "4..1"
            // fails here.
            _parts = version.Split('.').Select(int.Parse).ToArray();
        }

        public string VersionString { get; private set; }

        private static int Compare(ClientVersion a, ClientVersion b)
        {
            for (var i = 0; i < Math.Max(a._parts.Length, b._parts.Length); i++)
            {
                // A missing part counts as 0, so "4.24" against "4.24.0" gives 0, meaning equal.
                // "4.24.1" against "4.3" stops at 24 - 3 = 21, meaning greater.
                var difference = (i < a._parts.Length ? a._parts[i] : 0) - (i < b._parts.Length ? b._parts[i] : 0);
                if (difference != 0)
                    return difference;
            }
            return 0;
        }

        public static bool operator <=(ClientVersion a, ClientVersion b)
        {
            return Compare(a, b) <= 0;
        }

        public static bool operator >=(ClientVersion a, ClientVersion b)
        {
            return Compare(a, b) >= 0;
        }

        public override string ToString()
        {
            return VersionString;
        }
    }
}
