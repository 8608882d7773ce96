/*
 * Holds the error domain and the integer error codes that investigation tasks report.
 * InvestigationTask returns this domain as errorDomain, so a code from this class reaches callers
 * paired with the domain, and the same number can stay distinct from codes in other domains.
 */
namespace Zalrelor.Sherlock.Game.Controller.Investigation
{
    public static class InvestigationErrorCode
    {
        /// <summary>
        /// This is static readonly rather than const, so other assemblies read the current value at
        /// run time instead of a copy fixed when they were compiled.
        /// </summary>
        public static readonly string domain = "Zalrelor.Sherlock.Investigation";

        /// <summary>
        /// The codes run from 0 to 35 with no gaps or repeats, and zero marks a failure with no
        /// more specific cause.
        /// </summary>
        public const int UNKNOWN = 0;
        public const int SHOW_DIALOG_FAILED = 1;
        public const int RUN_EMBEDDED_SCRIPT_ERROR = 2;
        public const int CANT_CHANGE_LOCATION = 3;
        public const int CANT_SHOW_LOCATION_AND_TIME = 4;
        public const int CANT_UPDATE_LOCATION = 5;
        public const int DO_ACTION_FAILED = 6;
        public const int TRYING_COMPLETE_COMPLETED_ACTION = 7;
        public const int INVESTIGATION_START_FAILED = 8;
        public const int INVESTIGATION_STARTED_REQUEST_FAILED = 9;
        public const int ACTION_COMPLETED_REQUEST_FAILED = 10;
        public const int ACTION_APPLY_FAILED = 11;
        public const int INVESTIGATION_COMPLETED_REQUEST_FAILED = 12;
        public const int SHOW_INVESTIGATION_PRIZE_FAILED = 13;
        public const int LOCATION_SETUP_AFTER_CHANGE_FAILED = 14;
        public const int PLAYING_CUT_SCENE_FAILED = 15;
        public const int START_ACTION_FAILED = 16;
        public const int START_ACTION_TIMER_REQUEST_FAILED = 17;
        public const int COMPLETE_ACTION_FAILED = 18;
        public const int ACTION_COMPLETED_SEQUENCE_FAILED = 19;
        public const int SAVE_SCENE_FAILED = 20;
        public const int INVESTIGATION_IS_NOT_SET = 21;
        public const int MISSION_ACTION_IS_NOT_DEFINED = 22;
        public const int MISSION_ACTION_TIMER_IS_NOT_DEFINED = 23;
        public const int INCORRECT_MISSION_ACTION_STATE = 24;
        public const int SHOW_LOCATION_LAUNCH_SCREEN_FAILED = 25;
        public const int MISSION_ACTION_NEXT_CHAPTER_FAILED = 26;
        /// <summary>
        /// InvestigationRestoreTask uses this code when its restore sequence finishes with an
        /// error, and it passes the child error along as the cause.
        /// </summary>
        public const int RESTORE_FAILED = 27;
        public const int ACTION_START_TIMER_FAILED = 28;
        public const int SCENE_VIEW_IS_NOT_SET = 29;
        public const int CHANGE_PLAYER_CHARACTER = 30;
        public const int REPEATED_START_ACTION = 31;
        public const int SPEED_UP_REQUEST_FAILED = 32;
        public const int PLAYER_CHARACTER_REQUIRED = 33;
        public const int MOVE_CAMERA_TO_TIMER_MARKER_FAILED = 34;
        public const int MOVE_CAMERA_TO_PLAYER_CHARACTER_FAILED = 35;
    }
}
