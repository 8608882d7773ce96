/*
 * Builds UI prefab paths by joining folder constants at compile time, so each public name resolves
 * to a slash-separated path under "Prefabs/". The private *_DIR constants each end in a slash and
 * nest, e.g. UI_DIR + "Windows/" + "Notebook/". The public constants append a prefab name to one
 * of these folders. Only the public constants are visible to callers, and changing a folder
 * constant moves every path built from it.
 */
namespace Zalrelor.Sherlock.Game.View
{
    /// <summary>
    /// Имена префабов для UI
    /// </summary>
    public static class UIPrefabName
    {
        /// <summary>
        /// This is the root of all paths here; each folder constant ends in a slash so a name can
        /// be appended without a separator.
        /// </summary>
        private const string DIR = "Prefabs/";
        private const string UI_DIR = DIR + "UI/";

        /// <summary>
        /// Resolves to "Prefabs/UI/Components/", with the Buttons and Controls folders nested under
        /// it.
        /// </summary>
        private const string COMPONENTS_DIR = UI_DIR + "Components/";
        private const string BUTTONS_DIR    = COMPONENTS_DIR + "Buttons/";
        private const string CONTROLS_DIR   = COMPONENTS_DIR + "Controls/";

        private const string WINDOWS_DIR = UI_DIR + "Windows/";

        private const string PANEL_DIR     = UI_DIR + "Panel/";
        private const string HINT_DIR      = UI_DIR + "Hint/";
        /// <summary>
        /// Nests under PANEL_DIR, giving "Prefabs/UI/Panel/Goal/".
        /// </summary>
        private const string GOAL_PANEL_DIR = PANEL_DIR + "Goal/";


        //интерфейсы в окнах
        private const string NOTEBOOK_DIR         = WINDOWS_DIR + "Notebook/";
        /// <summary>
        /// Each window folder hangs directly off WINDOWS_DIR, e.g. this one is
        /// "Prefabs/UI/Windows/Lives/".
        /// </summary>
        private const string LIVES_WINDOW_DIR     = WINDOWS_DIR + "Lives/";
        private const string BANK_WINDOW_DIR      = WINDOWS_DIR + "Bank/";
        private const string INVITE_WINDOW_DIR    = WINDOWS_DIR + "InviteFriends/";
        private const string SETTINGS_WINDOW_DIR  = WINDOWS_DIR + "Settings/";
        private const string PRIZE_WINDOW_DIR  = WINDOWS_DIR + "Prize/";
        private const string STARS_DIR            = WINDOWS_DIR + "Stars/";
        private const string INPUT_WINDOW_DIR     = WINDOWS_DIR + "Input/";
        private const string LEVEL_WINDOW_DIR     = WINDOWS_DIR + "Level/";
        private const string MOVES_WINDOW_DIR      = WINDOWS_DIR + "Moves/";
        private const string PURCHASE_WINDOW_DIR   = WINDOWS_DIR + "Purchase/";
        private const string NEWSPAPER_WINDOW_DIR  = WINDOWS_DIR + "Newspaper/";
        private const string MISSION_WINDOW_DIR    = WINDOWS_DIR + "Mission/";
        private const string TUTORIAL_WINDOW_DIR    = WINDOWS_DIR + "Tutorial/";
        private const string RATE_APP_WINDOW_DIR    = WINDOWS_DIR + "RateApp/";

        /// <summary>
        /// Resolves to "Prefabs/UI/Hint/Mission/".
        /// </summary>
        private const string MISSION_HINT_DIR = HINT_DIR + "Mission/";


        /// <summary>
        /// Resolves to "Prefabs/UI/UI", since the prefab shares its folder's name.
        /// </summary>
        public const string UI = UI_DIR + "UI";
        /// <summary>
        /// Sits directly under the root as "Prefabs/WindowPrefabProvider", outside the UI folder.
        /// </summary>
        public const string WINDOW_PREFAB_PROVIDER = DIR + "WindowPrefabProvider";


        public const string COMPONENT_PROPERTY_ICON_PANEL = COMPONENTS_DIR + "PropertyIconPanel";
        public const string COMPONENT_INFINITY_COUNTER = COMPONENTS_DIR + "InfinityCounter";
        
        public const string ACCUMULATIVE_PROGRESSBAR = COMPONENTS_DIR + "AccumulativeBonusBar";
        public const string UI_BOOSTER_VIEW = COMPONENTS_DIR + "BoosterView";

        public const string GAME_PANEL = COMPONENTS_DIR + "GamePanel";

        
        /// <summary>
        /// Resolves to "Prefabs/UI/Hint/Mission/NewMissionHint".
        /// </summary>
        public const string HINT_NEW_MISSION = MISSION_HINT_DIR + "NewMissionHint";

        /// <summary>
        /// The notebook window and its renderers share one folder, e.g.
        /// "Prefabs/UI/Windows/Notebook/NotebookWindow".
        /// </summary>
        public const string WINDOW_NOTEBOOK = NOTEBOOK_DIR + "NotebookWindow";
        public const string COMPONENT_NOTEBOOK_ACTION_BUTTON = NOTEBOOK_DIR + "ActionButton";
        public const string COMPONENT_NOTEBOOK_MISSION_ACTION_PROGRESS_RENDERER = NOTEBOOK_DIR + "MissionActionProgressRenderer";
        public const string COMPONENT_MISSION_NOTEBOOK_RENDERER = NOTEBOOK_DIR + "MissionNotebookRenderer";
        public const string COMPONENT_MISSION_PROGRESS_BAR_RENDERER = NOTEBOOK_DIR + "MissionProgressBar";

        public const string LIVES_WINDOW = LIVES_WINDOW_DIR + "LivesWindow";

        /// <summary>
        /// The coin pack renderer lives in the Bank folder alongside BANK_WINDOW below.
        /// </summary>
        public const string COIN_PACK_RENDERER = BANK_WINDOW_DIR + "CoinPackRenderer";

        public const string COMPONENT_INVITE_FRIEND_RENDERER = INVITE_WINDOW_DIR + "InviteFriendRenderer";
        /// <summary>
        /// Unlike its neighbours, this path goes through the Panel folder:
        /// "Prefabs/UI/Panel/Goal/GoalRenderer".
        /// </summary>
        public const string GOAL_RENDERER = GOAL_PANEL_DIR + "GoalRenderer";


        public const string BANK_WINDOW = BANK_WINDOW_DIR + "BankWindow";
        /// <summary>
        /// The Prize folder is spelled out inline rather than taken from PRIZE_WINDOW_DIR, giving
        /// the same "Prefabs/UI/Windows/Prize/PrizeWindow"; editing PRIZE_WINDOW_DIR won't move
        /// these two paths.
        /// </summary>
        public const string PRIZE_WINDOW = WINDOWS_DIR + "Prize/" + "PrizeWindow";
        public const string PRIZE_RENDERER = WINDOWS_DIR + "Prize/" + "PrizeRenderer";

        /// <summary>
        /// Header, base and alert prefabs sit directly in the Windows folder with no subfolder.
        /// </summary>
        public const string WINDOW_HEADER = WINDOWS_DIR + "WindowHeader";
        public const string WINDOW_BASE = WINDOWS_DIR + "WindowBase";
        public const string WINDOW_ALERT = WINDOWS_DIR + "UIAlertWindow";
        public const string WINDOW_INVITE_FRIENDS = INVITE_WINDOW_DIR + "InviteFriendsWindow";
        public const string SETTINGS_WINDOW = SETTINGS_WINDOW_DIR + "SettingsWindow";
        /// <summary>
        /// The notify window is kept in the Settings folder:
        /// "Prefabs/UI/Windows/Settings/EnableNotifyWindow".
        /// </summary>
        public const string WINDOW_NOTIFY = SETTINGS_WINDOW_DIR + "EnableNotifyWindow";
        public const string SETTINGS_WINDOW_COMMUNITY_RENDERER = SETTINGS_WINDOW_DIR + "SettingsWindowCommunityRenderer";

        /// <summary>
        /// This and STARS_POPUP_WINDOW both resolve under "Prefabs/UI/Windows/Stars/".
        /// </summary>
        public const string NOT_ENOUGH_STARS_WINDOW = STARS_DIR + "NotEnoughStarsWindow";
        public const string WINDOW_INPUT_NAME = INPUT_WINDOW_DIR + "InputNameWindow";

        public const string WINDOW_START_LEVEL = LEVEL_WINDOW_DIR + "StartLevelWindow";
        public const string WINDOW_END_LEVEL_POPUP = LEVEL_WINDOW_DIR + "EndLevelPopupWindow";
        
        /// <summary>
        /// As with the prize paths, the Newspaper folder is written inline and matches
        /// NEWSPAPER_WINDOW_DIR without referring to it.
        /// </summary>
        public const string NEWSPAPER_WINDOW = WINDOWS_DIR + "Newspaper/" + "NewspaperWindow";
        
        /// <summary>
        /// Investigation reward prefabs share the Prize folder:
        /// "Prefabs/UI/Windows/Prize/InvestigationRewardWindow".
        /// </summary>
        public const string WINDOW_INVESTIGATION_REWARD =
            PRIZE_WINDOW_DIR + "InvestigationRewardWindow";

        public const string COMPONENT_INVESTIGATION_REWARD_RENDERER =
            PRIZE_WINDOW_DIR + "InvestigationRewardRenderer";

        public const string WINDOW_EXIT_LEVEL = LEVEL_WINDOW_DIR + "ExitLevelWindow";
        public const string WINDOW_ADD_MOVES = MOVES_WINDOW_DIR + "AddMovesWindow";

        public const string WINDOW_BOOSTER_PURCHASE = PURCHASE_WINDOW_DIR + "BoosterPurchaseWindow";
        public const string STARS_POPUP_WINDOW = STARS_DIR + "StarsPopupWindow";
        /// <summary>
        /// Resolves to "Prefabs/UI/Windows/Mission/ActionTimerCompleteWindow".
        /// </summary>
        public const string WINDOW_ACTION_TIMER_COMPLETE = MISSION_WINDOW_DIR + "ActionTimerCompleteWindow";

        /// <summary>
        /// Bug reporting also lives in the Settings folder.
        /// </summary>
        public const string WINDOW_BUG_REPORTING = SETTINGS_WINDOW_DIR + "BugReportingWindow";

        public const string WINDOW_TUTORIAL = TUTORIAL_WINDOW_DIR + "TutorialWindow";
        public const string WINDOW_RATE_APP= RATE_APP_WINDOW_DIR + "RateAppWindow";
    }
}
