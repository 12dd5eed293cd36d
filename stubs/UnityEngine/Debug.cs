// Stand-in for UnityEngine.Debug: the log goes to standard error.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Write("", message); }
        public static void Log(object message, Object context) { Write("", message); }
        public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
        public static void LogWarning(object message) { Write("warning: ", message); }
        public static void LogWarning(object message, Object context) { Write("warning: ", message); }
        public static void LogWarningFormat(string format, params object[] args) { Write("warning: ", string.Format(format, args)); }
        public static void LogError(object message) { Write("error: ", message); }
        public static void LogError(object message, Object context) { Write("error: ", message); }
        public static void LogErrorFormat(string format, params object[] args) { Write("error: ", string.Format(format, args)); }
        public static void LogException(Exception exception) { Write("exception: ", exception); }

        private static void Write(string level, object message)
        {
            Console.Error.WriteLine("[game] " + level + message);
        }
    }
}
