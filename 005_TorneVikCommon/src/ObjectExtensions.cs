using System.Linq;

namespace TorneVik.Common
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// True when the value equals one of the given values.
        /// </summary>
        public static bool In<T>(this T value, params T[] values)
        {
            return values.Contains(value);
        }

        /// <summary>
        /// The value as text, or null for null.
        /// </summary>
        public static string AsString<T>(this T value)
        {
            return value == null ? null : value.ToString();
        }
    }
}
