/*
 * Error domain and numeric codes that ShowHintTask reports when a hint cannot be prepared or
 * shown.
 */
namespace Zalrelor.Sherlock.Game.Controller.Hint
{
    public static class HintErrorCode
    {
        public readonly static string domain = "Zalrelor.Sherlock.Hint";

        public const int UNKNOWN = 0;
        public const int HINT_INSTANCE_IS_NOT_SET = 1;
        public const int PREPARE_FAILED = 2;
        public const int HINT_IS_OPENED = 3;
    }
}
