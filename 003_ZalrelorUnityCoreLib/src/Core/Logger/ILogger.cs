/*
 * Logging sink with one method per severity, from Trace up to Fatal, each taking any message
 * object.
 */
namespace Zalrelor.UnityCoreLib.Core.Logger
{
    public interface ILogger
    {
        void Trace(object message);

        void Debug(object message);

        void Info(object message);

        void Warn(object message);

        void Error(object message);

        void Fatal(object message);
    }
}
