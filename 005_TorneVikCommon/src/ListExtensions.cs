using System;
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

        /// <summary>
        /// The element with the largest key; on an empty sequence, default when defaultIfEmpty is
        /// set, otherwise an InvalidOperationException.
        /// </summary>
        public static T MaxBy<T, TKey>(this IEnumerable<T> source, Func<T, TKey> selector, bool defaultIfEmpty)
        {
            var comparer = Comparer<TKey>.Default;
            bool found = false;
            T best = default(T);
            TKey bestKey = default(TKey);
            foreach (var item in source)
            {
                var key = selector(item);
                if (!found || comparer.Compare(key, bestKey) > 0)
                {
                    best = item;
                    bestKey = key;
                    found = true;
                }
            }
            if (!found && !defaultIfEmpty)
                throw new InvalidOperationException("Sequence contains no elements");
            return best;
        }
    
        /// <summary>
        /// Adds the entry, or replaces the value already under the key.
        /// </summary>
        public static void Set<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            dictionary[key] = value;
        }
    }
}
