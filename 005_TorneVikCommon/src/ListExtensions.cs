using System.Collections.Generic;
using System.Linq;

namespace TorneVik.Common
{
    /// <summary>
    /// Sequence helpers that treat a null sequence as an empty one.
    /// </summary>
    public static class ListExtensions
    {
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> source)
        {
            return source == null || !source.Any();
        }

        public static bool NullSafeEmpty<T>(this IEnumerable<T> source)
        {
            return source.IsNullOrEmpty();
        }

        public static bool NullSafeAny<T>(this IEnumerable<T> source)
        {
            return source != null && source.Any();
        }

        public static int NullSafeCount<T>(this IEnumerable<T> source)
        {
            return source == null ? 0 : source.Count();
        }

        public static IEnumerable<T> NullSafeEnumerable<T>(this IEnumerable<T> source)
        {
            return source ?? Enumerable.Empty<T>();
        }

        /// <summary>
        /// The item at index, or defaultValue when the list is null or has no such index.
        /// </summary>
        public static T Get<T>(this IList<T> list, int index, T defaultValue)
        {
            return list != null && index >= 0 && index < list.Count ? list[index] : defaultValue;
        }
    }
}
