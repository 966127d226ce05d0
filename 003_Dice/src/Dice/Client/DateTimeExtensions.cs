using System;
using Dice.Client.Modules.Localization;
using TorneVik.Client.Services;
using TorneVik.Common;

namespace Dice.Client
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// How long ago the time was, on the server's clock, e.g. "5h 3m ago".
        /// </summary>
        public static string LocalizedTimeSince(this DateTime time)
        {
            return LocalizationManager.GetString("TimeSince", "~ ago", "How long ago something happened, e.g. 5h 3m ago").LeanFormat((NetworkService.ApproximateServerTime - time).FriendlyText());
        }

        public static bool IsFuture(this DateTime time)
        {
            return time > NetworkService.ApproximateServerTime;
        }

        /// <summary>
        /// The time on the device's clock and in its language, e.g. "h:mm tt" gives "3:05 PM".
        /// </summary>
        public static string LocalizedTime(this DateTime time, string format)
        {
            return time.ToLocalTime().ToString(format, System.Globalization.CultureInfo.CurrentCulture);
        }
    }
}
