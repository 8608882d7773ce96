/*
 * Error codes and the error domain string used to tag gameplay failures.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public static class GameplayErrorCode
    {
        public const int UNKNOWN = 0;
        public const int PLAY_ANIMATION_FAILED = 1;

        public static readonly string domain = "Zalrelor.Sherlock.Gameplay";
    }
}
