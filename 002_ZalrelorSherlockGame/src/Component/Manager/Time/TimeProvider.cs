/*
 * Reads the current system time as milliseconds since the Unix epoch.
 */
namespace Zalrelor.Sherlock.Game.Component.Manager.Time
{
    public class TimeProvider : ITimeProvider
    {
        public long currentTimeMilliseconds => System.DateTimeOffset.Now.ToUnixTimeMilliseconds();
    }
}
