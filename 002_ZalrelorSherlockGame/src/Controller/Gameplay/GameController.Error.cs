/*
 * Integer error codes for gameplay failures, such as the failed finish request reported by
 * FinishGameTask, together with the domain string for the game.
 */
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.UnityCoreLib.Core.Logger;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public static class GameErrorCode
    {
        public const int UNKNOWN = 0;
        public const int SCENE_VIEW_NOT_FOUND = 1;
        public const int RESOURCES_LOAD_FAILED = 2;
        public const int LEVEL_DATA_LOAD_FAILED = 3;
        public const int GOALS_CREATION_FAILED = 4;
        public const int SHOW_GAME_SCREEN_FAILED = 5;
        public const int START_GAME_REQUEST_FAILED = 6;
        public const int SHOW_PURCHASE_BOOSTER_CONFIRMATION_FAILED = 7;
        public const int FINISH_GAME_REQUEST_FAILED = 8;
        public const int ACCUMULATIVE_BONUS_CREATION_FAILED = 9;

        public const int LEVEL_UNAVAILABLE = 10;
        public const int SHOW_LIVES_WINDOW_FAILED = 11;

        public const int GAME_PARAMS_CREATION_FAILED = 12;

        public const int SHOW_START_LEVEL_WINDOW_FAILED = 13;

        public const int START_GAME_FAILED = 14;

        public const int SHOW_LOCATION_FAILED = 14;

        public const int START_LEVEL_FAILED = 15;
        public const int ALREADY_PLAYING = 16;
        public const int PRODUCT_MOVES_NOT_FOUND = 17;
        public const int ADD_MOVES_WINDOW_BUYBUTTON_NOT_DEFINED = 18;

        public const int PREPARE_ASSETS_FAILED = 19;

        /// <summary>
        /// Declared static readonly rather than const, so its value is read at run time and is not
        /// compiled into other assemblies that refer to it.
        /// </summary>
        public static readonly string domain = "Zalrelor.Sherlock.Game";
    }
}
