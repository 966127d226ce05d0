/*
 * Hands out loggers through one shared instance: GetLogger asks the settable Factory and falls
 * back to a shared no-op logger when no factory is set or the factory returns null.
 */
namespace TorneVik.Common
{
    public class LogManager
    {
        /// <summary>
        /// Reports every level as disabled and drops each message.
        /// </summary>
        private class NullLogger : ILogger
        {
            public bool IsEnabled(LogLevel level)
            {
                return false;
            }

            public void Log(LogLevel level, string message)
            {
            }
        }

        public static readonly LogManager Instance = new LogManager();

        private static readonly NullLogger NullLoggerInstance = new NullLogger();

        private LogManager()
        {
        }

        public ILoggerFactory Factory { get; set; }

        public LogLevel LogLevel { get; set; }

        public ILogger GetLogger(string context = null)
        {
            return Factory?.GetLogger(context) ?? NullLoggerInstance;
        }
    }
}
