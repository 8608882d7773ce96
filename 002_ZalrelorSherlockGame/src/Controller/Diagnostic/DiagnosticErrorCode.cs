/*
 * Error codes and the error domain string that diagnostic tasks attach to their failures;
 * DiagnosticTask returns the domain as its errorDomain.
 */
namespace Zalrelor.Sherlock.Game.Controller.Diagnostic
{
    public static class DiagnosticErrorCode
    {
        public const int UNKNOWN = 0;
        public const int API_INITIALIZATION_FAILED = 1;
        public const int SEND_BUG_REPORT_FAILED = 2;
        public const int API_NOT_INITIALIZED = 3;
        public const int REPORT_SENDING = 4;

        public static readonly string domain = "Zalrelor.Sherlock.Diagnostic";
    }
}
