using System;

namespace TorneVik.Common
{
    /// <summary>
    /// Encapsulates logic for tuple methods.
    /// </summary>
    public static class Tuple
    {
        /// <summary>
        /// Creates a new tuple containing two objects.
        /// </summary>
        /// <typeparam name="T1">Type of item1.</typeparam>
        /// <typeparam name="T2">Type of item2.</typeparam>
        /// <param name="item1">Desired value for item1.</param>
        /// <param name="item2">Desired value for item2.</param>
        /// <returns>Tuple with given value set.</returns>
        public static Tuple<T1, T2> Create<T1, T2>(T1 item1, T2 item2)
        {
            // Tuple<T1, T2> here is the generic type from System, which stays reachable despite
            // this non-generic class of the same name.
            return new Tuple<T1, T2>(item1, item2);
        }
        /// <summary>
        /// Creates a new tuple containing three objects.
        /// </summary>
        /// <typeparam name="T1">Type of item1.</typeparam>
        /// <typeparam name="T2">Type of item2.</typeparam>
        /// <typeparam name="T3">Type of item3.</typeparam>
        /// <param name="item1">Desired value for item1.</param>
        /// <param name="item2">Desired value for item2.</param>
        /// <param name="item3">Desired value for item3.</param>
        /// <returns>Tuple with given value set.</returns>
        public static Tuple<T1, T2, T3> Create<T1, T2, T3>(T1 item1, T2 item2, T3 item3)
        {
            return new Tuple<T1, T2, T3>(item1, item2, item3);
        }
        /// <summary>
        /// Dynamically constructs the combination of the hashcodes for use with tuples.
        /// </summary>
        /// <param name="h1">Current hash code.</param>
        /// <param name="h2">New hash code to combine.</param>
        /// <returns>The combination of the hash codes.</returns>
        internal static int CombineHashCodes(int h1, int h2)
        {
            // This is h1 * 33 xor h2; shifting by 5 and adding h1 multiplies by 33. Example: h1 =
            // 1, h2 = 2 gives 33 ^ 2 = 35. Overflow wraps silently in unchecked context.
            return ((h1 << 5) + h1) ^ h2;
        }
    }
}
