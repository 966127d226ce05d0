/*
 * Adds one logging shortcut per level to ILogger. Every shortcut hands its level, format and
 * arguments to Write, the only place that checks the level and builds the message text.
 */
using System;

namespace TorneVik.Common
{
    /// <summary>
    /// Logs at a level through ILogger; the message is formatted only when the level is enabled
    /// and arguments are given.
    /// </summary>
    public static class LoggerExtensions
    {
        public static void Trace(this ILogger logger, string format, params object[] args)
        {
            Write(logger, LogLevel.Trace, format, args);
        }

        public static void Debug(this ILogger logger, string format, params object[] args)
        {
            Write(logger, LogLevel.Debug, format, args);
        }

        public static void Info(this ILogger logger, string format, params object[] args)
        {
            Write(logger, LogLevel.Info, format, args);
        }

        public static void Warn(this ILogger logger, string format, params object[] args)
        {
            Write(logger, LogLevel.Warn, format, args);
        }

        public static void Error(this ILogger logger, string format, params object[] args)
        {
            Write(logger, LogLevel.Error, format, args);
        }

        /// <summary>
        /// Logs at Error level as "message: exception". The exception is formatted through its
        /// ToString, which in .NET includes the type, message and stack trace.
        /// </summary>
        public static void ErrorException(this ILogger logger, string message, Exception exception)
        {
            Write(logger, LogLevel.Error, "{0}: {1}", new object[] { message, exception });
        }

        private static void Write(ILogger logger, LogLevel level, string format, object[] args)
        {
            if (logger.IsEnabled(level))
            {
                // Without arguments the format is logged as it is, so text that contains braces,
                // such as JSON, needs no escaping. With arguments, unbalanced braces make
                // string.Format throw FormatException.
                logger.Log(level, args == null || args.Length == 0 ? format : string.Format(format, args));
            }
        }
    }
}
