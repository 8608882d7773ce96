/*
 * Groups the tutorial error domain string with integer error codes, from UNKNOWN at zero to
 * SERVICE_REQUEST_FAILED at three.
 */
namespace Zalrelor.Sherlock.Game.Controller.Tutorial
{
    public static class TutorialErrorCode
    {
        public static readonly string domain = "Zalrelor.Sherlock.Tutorial";

        public const int UNKNOWN = 0;
        public const int TUTORIAL_WINDOW_SHOW_FAILED = 1;

        public const int CANT_SETUP_TUTORIAL = 2;
        public const int SERVICE_REQUEST_FAILED = 3;
    }
}
