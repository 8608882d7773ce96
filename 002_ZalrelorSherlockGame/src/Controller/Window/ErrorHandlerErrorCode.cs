/*
 * Error domain and codes that identify error-handler failures, such as failing to show an error.
 */
namespace Zalrelor.Sherlock.Game.Controller.Window
{
    public class ErrorHandlerErrorCode
    {
        public static readonly string domain = "Zalrelor.Sherlock.ErrorHandler";
        
        public const int UNKNOWN            = 0;
        public const int SHOW_ERROR_FAILED  = 1;
    }
}
