// Stand-in for UnityEngine.Debug: the log goes to standard error.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Has no LogWarning and no context argument.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) { Write("", message); }
        public static void LogError(object message) { Write("error: ", message); }
        public static void LogException(Exception exception) { Write("exception: ", exception); }

        private static void Write(string level, object message)
        {
            Console.Error.WriteLine("[game] " + level + message);
        }
    }
}
