/*
 * Static logging front: every call goes to the single logger set by SetLogger. While no logger is
 * set, or after SetLogger(null), all calls are dropped without error.
 */
namespace Zalrelor.UnityCoreLib.Core.Logger
{
    public static class ULog
    {
        private static ILogger _logger;

        /// <summary>
        /// Replaces the logger for every caller at once; the shared field is written without any
        /// locking.
        /// </summary>
        public static void SetLogger(ILogger value)
        {
            _logger = value;
        }

        public static ILogger GetLogger()
        {
            return _logger;
        }

        public static void Trace(object message)
        {
            _logger?.Trace(message);
        }

        public static void Debug(object message)
        {
            _logger?.Debug(message);
        }

        public static void Info(object message)
        {
            _logger?.Info(message);
        }

        public static void Warn(object message)
        {
            _logger?.Warn(message);
        }

        public static void Error(object message)
        {
            _logger?.Error(message);
        }

        public static void Fatal(object message)
        {
            _logger?.Fatal(message);
        }
    }
}
