/*
 * Error domain name and the fallback code for analytics failures.
 */
namespace Zalrelor.Sherlock.Game.Controller.Analytics
{
    public static class AnalyticsErrorCode
    {
        public const int UNKNOWN = 0;

        public static readonly string domain = "Zalrelor.Sherlock.Analytics";
    }
}
