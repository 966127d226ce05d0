/*
 * Creates loggers that filter by the level set on LogManager and write to the Unity console.
 */
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    /// <summary>
    /// Loggers that write to the Unity console, at or above LogManager's current level.
    /// </summary>
    public class UnityLoggerFactory : ILoggerFactory
    {
        public ILogger GetLogger(string name = null)
        {
            return new UnityLogger(name);
        }

        private class UnityLogger : ILogger
        {
            private readonly string _prefix;

            public UnityLogger(string name)
            {
                // The name "Pusher" gives the prefix "[Pusher] ", and a null or empty name gives
                // no prefix.
                _prefix = string.IsNullOrEmpty(name) ? string.Empty : "[" + name + "] ";
            }

            public bool IsEnabled(LogLevel level)
            {
                // The level is read on every call, so changing it takes effect for loggers that
                // already exist.
                return level >= LogManager.Instance.LogLevel;
            }

            public void Log(LogLevel level, string message)
            {
                if (!IsEnabled(level))
                    return;

                // Error and above go to LogError, Warn goes to LogWarning, and everything else
                // goes to Log.
                if (level >= LogLevel.Error)
                    UnityEngine.Debug.LogError(_prefix + message);
                else if (level == LogLevel.Warn)
                    UnityEngine.Debug.LogWarning(_prefix + message);
                else
                    UnityEngine.Debug.Log(_prefix + message);
            }
        }
    }
}
