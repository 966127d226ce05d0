using System.Collections.Generic;
using System.Linq;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// Protobuf cannot carry a list of lists; these turn one into a dictionary keyed by the inner
    /// list's position and back.
    /// </summary>
    public static class NestedListExtensions
    {
        public static Dictionary<int, List<T>> ToListDictionary<T>(this List<List<T>> lists)
        {
            if (lists == null)
                return null;

            var dictionary = new Dictionary<int, List<T>>();
            for (var i = 0; i < lists.Count; i++)
                dictionary[i] = lists[i];
            return dictionary;
        }

        public static List<List<T>> ToNestedList<T>(this Dictionary<int, List<T>> dictionary)
        {
            if (dictionary == null)
                return null;

            return dictionary.OrderBy(entry => entry.Key).Select(entry => entry.Value ?? new List<T>()).ToList();
        }
    }
}
