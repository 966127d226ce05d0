using System.Globalization;

namespace TorneVik.Common
{
    public static class IntExtensions
    {
        /// <summary>
        /// The value with thousands separators, e.g. 12345 as "12,345".
        /// </summary>
        public static string ThousandsFormattedString(this int value)
        {
            return value.ToString("N0", CultureInfo.InvariantCulture);
        }
    }
}
