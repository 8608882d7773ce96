/*
 * Error domain and numeric codes that editor tasks report; Match3TaskBase returns the domain as
 * its errorDomain.
 */
namespace Zalrelor.Sherlock.Editor.Match3.Controller
{
    public static class Match3ErrorCode
    {
        public static readonly string domain = "Zalrelor.Sherlock.LevelEditor";

        public const int UNKNOWN = 0;

        public const int LOAD_LEVEL_FAILED = 1;

        public const int SAVE_LEVEL_FAILED = 2;

        public const int CREATE_LEVEL_FAILED = 3;
    }
}
