/*
 * Groups application-wide integer constants.
 */
namespace Zalrelor.Sherlock.Game.Model.Application
{
    public static class ApplicationSettings
    {
        public const int FPS = 60;
        /// <summary>
        /// 30 * 60 = 1800 seconds, or thirty minutes.
        /// </summary>
        public const int MAX_IN_BACKGROUND_TIME_SECONDS = 30 * 60;
        public const int RATE_APP_DEFAULT_LEVEL = 5;
        public const int MAX_RATE = 5;
    }
}
