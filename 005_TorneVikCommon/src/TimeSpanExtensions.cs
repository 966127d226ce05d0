using System;
using System.Collections.Generic;

namespace TorneVik.Common
{
    public static class TimeSpanExtensions
    {
        public static class SecondsPer
        {
            public const int Minute = 60;
            public const int Hour = 60 * Minute;
            public const int Day = 24 * Hour;
        }

        /// <summary>
        /// The span in its largest units, space separated, e.g. "2d 5h" or "3m 10s"; units is how
        /// many to show (0 or less shows all from the largest). A negative span reads as "0s".
        /// </summary>
        public static string FriendlyText(this TimeSpan span, int units = 2)
        {
            long seconds = Math.Max(0, (long)span.TotalSeconds);
            var values = new[] { seconds / SecondsPer.Day, seconds % SecondsPer.Day / SecondsPer.Hour, seconds % SecondsPer.Hour / SecondsPer.Minute, seconds % SecondsPer.Minute };
            var suffixes = new[] { "d", "h", "m", "s" };
            int first = 0;
            while (first < values.Length - 1 && values[first] == 0)
                first++;
            int last = units > 0 ? Math.Min(values.Length, first + units) : values.Length;
            var parts = new List<string>();
            for (int i = first; i < last; i++)
                parts.Add(values[i] + suffixes[i]);
            return string.Join(" ", parts);
        }
    }
}
