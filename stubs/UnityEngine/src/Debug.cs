// Stands in for the Unity engine (UnityEngine.Debug): a plain replacement that lets the project's code run outside Unity.
using System;

namespace UnityEngine
{
    /// <summary>Writes log lines to the console: logs to standard output, warnings, errors and exceptions to standard error.</summary>
    public static class Debug
    {
        private static void Write(string level, object message)
        {
            var text = message == null ? "Null" : message.ToString();
            if (level == null) Console.Out.WriteLine(text);
            else Console.Error.WriteLine($"[{level}] {text}");
        }

        public static void Log(object message) => Write(null, message);
        public static void LogWarning(object message) => Write("Warning", message);
        public static void LogError(object message) => Write("Error", message);
        public static void LogError(object message, Object context) => Write("Error", message);
        public static void LogException(Exception exception) => Write("Exception", exception);
        public static void LogException(Exception exception, Object context) => Write("Exception", exception);
    }
}
