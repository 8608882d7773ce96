/*
 * An ILogger that writes to the Unity console. Each message is prefixed with local time to the
 * millisecond and the current frame number, plus a level tag for Debug, Info and Fatal. Warn,
 * Error and Fatal first pass the raw message text to virtual hooks that subclasses can override;
 * the hooks are empty here.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zalrelor.UnityCoreLib.Core.Logger;

namespace Zalrelor.Sherlock.Debug
{
    [ExcludeFromCodeCoverage]
    public class DebugLogger : ILogger
    {
        public void Trace(object message)
        {
            UnityEngine.Debug.Log(FormatLog(message));
        }

        public void Debug(object message)
        {
            UnityEngine.Debug.Log("[DEBUG] " + FormatLog(message));
        }

        public void Info(object message)
        {
            UnityEngine.Debug.Log("[INFO] " + FormatLog(message));
        }

        public void Warn(object message)
        {
            // The hook receives message.ToString() without the timestamp prefix, and it runs
            // before the console write.
            WarningOccur(message.ToString());
            UnityEngine.Debug.LogWarning(FormatLog(message));
        }

        public void Error(object message)
        {
            ErrorOccur(message.ToString(), false);
            UnityEngine.Debug.LogError(FormatLog(message));
        }

        public void Fatal(object message)
        {
            ErrorOccur(message.ToString(), true);
            UnityEngine.Debug.LogError("[FATAL] " + FormatLog(message));
        }
        
        protected virtual void WarningOccur(string message)
        {
        }

        protected virtual void ErrorOccur(string message, bool fatal)
        {
        }

        protected string FormatLog(object message)
        {
            var dt = DateTime.Now;
            // The frame count lets you match lines written in the same frame, even when their
            // wall-clock times differ.
            return "[" + dt.ToString("yyyy-MM-dd HH:mm:ss.fff") + ", " + UnityEngine.Time.frameCount + "] " + message;
        }
    }
}
