/*
 * Fixed name strings for the UI root, location screen, preloader, notebook and play buttons,
 * mission view and goals. NOTEBOOK_MISSION_ACTION_BUTTON holds just "ActionButton".
 */
namespace Zalrelor.Sherlock.Game.View.UI
{

	public static class UIName
	{
		public const string UI_VIEW = "UI";

		public const string LOCATION_SCREEN_VIEW = "LocationScreenView";
		public const string LOCATION_CHANGE_PRELOADER = "LocationChangePreloader";

		public const string NOTEBOOK_BUTTON = "NotebookButton";
		public const string PLAY_BUTTON = "PlayButton";

		public const string NOTEBOOK_MISSION_VIEW = "NotebookMissionView";
		public const string NOTEBOOK_MISSION_ACTION_BUTTON = "ActionButton";

		public const string GOALS = "Goals";
	}
}
