/*
 * Integer error codes for application-level failures, grouped under one shared domain string;
 * tasks in this namespace return that domain as their errorDomain, and StartupAuthTask, for
 * example, fails with STARTUP_AUTH_FAILED.
 */
namespace Zalrelor.Sherlock.Game.Controller.Application
{
    public class ApplicationErrorCode
    {
        #region Constructor

        public ApplicationErrorCode()
        {
        }

        #endregion

        #region Constants

        /// <summary>
        /// The codes run consecutively from zero, so a new code needs the next unused value;
        /// reusing one would make two failures look the same within this domain.
        /// </summary>
        public const int UNKNOWN = 0;
        public const int STARTUP_CONNECT_FAILED = 1;
        public const int STARTUP_AUTH_FAILED = 2;
        public const int STARTUP_LOAD_SAVED_GAME_FAILED = 3;
        public const int STARTUP_INVALID_SAVED_GAME_DATA = 4;
        public const int STARTUP_LOAD_CHAPTER_FAILED = 5;
        public const int STARTUP_NOTIFICATION_SET_STATUS_FAILED = 6;
        public const int SHOW_ENABLE_NOTIFICATION_WINDOW_FAILED = 7;
        public const int SET_DISABLE_NOTIFICATION_FAILED = 8;
        public const int PREPARE_INTRO_FAILED = 9;
        public const int INTRO_VIDEO_PLAYER_NOT_PREPARED = 10;
        public const int CURRENT_LOCALE_REQUIRED = 11;
        public const int INITIALIZE_PUSH_NOTIFICATIONS_FAILED = 12;

        public static readonly string domain = "Zalrelor.Sherlock.Application";

        #endregion
    }
}
