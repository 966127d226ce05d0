// Stands in for the Facebook SDK for Unity's Utilities.TryGetValue, which reads a typed value out of a result dictionary.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public static class Utilities
    {
        public static bool TryGetValue<T>(this IDictionary<string, object> dictionary, string key, out T value)
        {
            object found;
            if (dictionary != null && dictionary.TryGetValue(key, out found) && found is T)
            {
                value = (T)found;
                return true;
            }

            value = default(T);
            return false;
        }
    }
}
