/*
 * Holds a duration as separate day, hour and minute counts and converts it to a TimeSpan.
 */
using System;

namespace TorneVik.Common.GameConfiguration
{
    public class TimeLength
    {
        public int Days {get;set;}
        public int Hours {get; set;}
        public int Minutes {get; set;}


        public TimeSpan ToTimeSpan()
        {
            // Seconds are always zero, and TimeSpan carries overflow, so 90 minutes becomes 1 hour
            // 30 minutes.
            return new TimeSpan(this.Days, this.Hours, this.Minutes, 0);
        }

        public static TimeLength FromDays(int days)
        {
            TimeLength t = new TimeLength();
            t.Days = days;
            return t;
        }
    }
}
