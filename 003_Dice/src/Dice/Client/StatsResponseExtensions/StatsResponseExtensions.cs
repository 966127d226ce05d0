/*
 * Typed readers over the string-valued StatsStrings map of a stats response, returning a default
 * value rather than throwing when data is absent.
 */
using System;
using TorneVik.Common;

namespace Dice.Client.StatsResponseExtensions
{
    public static class StatsResponseExtensions
    {
        public static int GetInt(this StatsResponse response, string key)
        {
            int results = 0;
            if (response.StatsStrings != null)
            {
                string tmpResult = null;
                if (response.StatsStrings.TryGetValue(key, out tmpResult))
                {
                    // A missing map, a missing key or text that fails to parse all leave 0; for
                    // example, "12" gives 12 and "abc" gives 0.
                    Int32.TryParse(tmpResult, out results);
                }
            }
            return results;
        }

        public static float GetFloat(this StatsResponse response, string key)
        {
            float results = 0;
            if (response.StatsStrings != null)
            {
                string tmpResult = null;
                if (response.StatsStrings.TryGetValue(key, out tmpResult))
                {
                    // Parsing follows the current culture's number format, and a failure leaves 0.
                    float.TryParse(tmpResult, out results);
                }
            }
            return results;
        }

        public static string GetString(this StatsResponse response, string key)
        {
            string results = string.Empty;
            if (response.StatsStrings != null)
            {
                // A missing key sets results to null here, while a null map keeps the empty
                // string.
                response.StatsStrings.TryGetValue(key, out results);
            }
            return results;
        }
    }
}
