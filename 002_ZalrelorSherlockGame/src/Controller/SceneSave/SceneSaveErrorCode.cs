/*
 * Error codes for scene save and restore failures, which the restore tasks use together with
 * domain.
 */
namespace Zalrelor.Sherlock.Game.Controller.SceneSave
{
    public static class SceneSaveErrorCode
    {
        public const int UNKNOWN = 0;
        public const int ENTITY_RESTORE_FAILED = 1;
        public const int PARSE_JSON_DATA_FAILED = 2;
        public const int LOCATION_RESTORE_FAILED = 3;
        public const int SETUP_LOCATION_RESTORE_FAILED = 4;
        public const int LOCATION_UID_REQUIRED = 5;
        public const int INCORRECT_ACTION_LOG_DATA = 6;
        public const int LOAD_SCRIPT_FAILED = 7;
        public const int SCRIPT_EXECUTION_FAILED = 8;
        
        /// <summary>
        /// Both restore tasks return this as errorDomain, so a code is read together with it.
        /// </summary>
        public static readonly string domain = "Zalrelor.Sherlock.SceneSave";
    }
}
