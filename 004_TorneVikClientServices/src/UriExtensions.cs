/*
 * Splits a URI's query string into unescaped key/value pairs, produced lazily as the caller
 * enumerates.
 */
using System;
using System.Collections.Generic;

namespace TorneVik.Client.Services
{
    public static class UriExtensions
    {
        private static readonly char[] _paramSeparators = new[] { '?', '&' };
        private static readonly char[] _pairSeparators = new[] { '=' };

        public static IEnumerable<KeyValuePair<string, string>> GetQueryParameters(this Uri uri)
        {
            // Query starts with '?'. Splitting on both '?' and '&' with RemoveEmptyEntries drops
            // that mark and any empty segment, as in "a=1&&b".
            var parameters = uri.Query.Split(_paramSeparators, StringSplitOptions.RemoveEmptyEntries);
            foreach (var p in parameters)
            {
                // The limit of 2 keeps a value that contains '=' whole: "k=a=b" gives ("k","a=b").
                // A bare "flag" gives ("flag", null).
                var entry = p.Split(_pairSeparators, 2);
                entry[0] = System.Uri.UnescapeDataString(entry[0]);
                if (entry.Length == 1)
                {
                    yield return new KeyValuePair<string, string>(entry[0], null);
                }
                else
                {
                    entry[1] = System.Uri.UnescapeDataString(entry[1]);
                    yield return new KeyValuePair<string, string>(entry[0], entry[1]);
                }
            }
        }
    }
}
