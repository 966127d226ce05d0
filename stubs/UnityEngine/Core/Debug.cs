// Stands in for the Unity engine: Debug, writing log messages to the console.
using System;

namespace UnityEngine
{
    public static partial class Debug
    {
        /// <summary>
        /// Plain logs are printed to standard output, and every other kind goes to standard error
        /// with its type in front. Context arguments are ignored, where Unity's console links the
        /// entry to that object.
        /// </summary>
        public static void Log(object message)
        {
            Write(LogType.Log, message);
        }

        public static void Log(object message, Object context)
        {
            Write(LogType.Log, message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Write(LogType.Log, string.Format(format, args));
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message);
        }

        public static void LogWarning(object message, Object context)
        {
            Write(LogType.Warning, message);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message);
        }

        public static void LogError(object message, Object context)
        {
            Write(LogType.Error, message);
        }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception);
        }

        public static void LogException(Exception exception, Object context)
        {
            Write(LogType.Exception, exception);
        }

        private static void Write(LogType type, object message)
        {
            var text = message == null ? "Null" : message.ToString();
            if (type == LogType.Log)
            {
                Console.Out.WriteLine(text);
            }
            else
            {
                Console.Error.WriteLine(type + ": " + text);
            }
        }
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }
}
