/*
 * The error domain and codes used by LocalizationLoadTask: LOAD_FAILED when the loader returns no
 * content and no error of its own, PARSE_FAILED when parsing throws or yields no strings.
 */
namespace Zalrelor.Sherlock.Game.Controller.Localization
{
    public static class LocalizationErrorCode
    {
        public static readonly string domain = "Zalrelor.Sherlock.Localization";
        public const int UNKNOWN = 0;
        public const int LOAD_FAILED = 1;
        public const int PARSE_FAILED = 2;
    }
}
