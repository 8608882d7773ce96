/*
 * Numeric error codes reported by animation tasks, paired with the domain string they are reported
 * under. The codes are distinct small integers with 0 as the unknown fallback. Play failures are
 * split by cause, such as a missing animation, an invalid state or exceeding the time limit.
 */
namespace Zalrelor.Sherlock.Game.Controller.Animation
{
    public static class AnimationErrorCode
    {
        public const int UNKNOWN = 0;

        public const int COROUTINE_INVOCATION_FAILED = 1;
        public const int PLAY_FAILED_UNKNOWN = 2;
        public const int PLAY_FAILED_ANIMATION_NOT_FOUND = 3;
        public const int PLAY_FAILED_INVALID_STATE = 4;
        public const int ANIMATED_VIEW_NOT_FOUND = 5;
        public const int ANIMATED_VIEW_PARENT_NOT_FOUND = 6;
        public const int ANIMATION_INTERRUPTED = 7;
        public const int SET_TRIGGER_FAILED = 8;
        public const int PLAY_FAILED_TWEEN_CREATION_FAILED = 9;
        public const int LONGER_THAN_MAX_DURATION = 10;

        public static readonly string domain = "Zalrelor.Sherlock.Animation";
    }
}
