/*
 * Error codes and the domain string that the web request manager uses in the Errors it reports.
 */
namespace Zalrelor.Sherlock.Game.Component.Manager
{
    public static class WebRequestManagerErrorCode
    {
        public const int UNKNOWN = 0;
        public const int LOAD_FAILED = 1;
        public static readonly string domain =
            "Zalrelor.Sherlock.Game.Component.Manager.ApplicationManager";
    }
}
