using Zalrelor.Sherlock.Game.Controller.Diagnostic;
using Zalrelor.Sherlock.Game.Controller.Gameplay.History;
using Zalrelor.Sherlock.Game.Controller.Settings;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.View.Gameplay;
using Zalrelor.Sherlock.Game.View.UI.Screen;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.UI
{
	/// <summary>
	/// Controls the gameplay UI and can also apply boosters. Setup takes ten collaborators, all
	/// non-null, from game, UI, settings, window and history controllers to the screen and game
	/// views. After that the controller toggles panel visibility and creates tasks for the level
	/// complete window, the add moves window and booster purchase.
	/// </summary>
	public interface IGameUIController : IController, IApplyBooster
	{
		void Setup(
			[NotNull] IGameController gameController,
			[NotNull] IUIController uiController,
			[NotNull] ISettingsController settingsController,
			[NotNull] IWindowController windowController,
			[NotNull] IDiagnosticController diagnosticController,
			[NotNull] IGameplayHistoryController gameplayHistoryController,
			[NotNull] ICommonFactory commonFactory,
			[NotNull] IGameUITaskFactory taskFactory,
			[NotNull] IGameScreenUIView gameScreenUIView,
			[NotNull] IGameView gameView
		);

		/// <summary>
		/// Called once the UI view is ready.
		/// </summary>
		void OnReadyUIView();

		void SetGamePanelVisibility(bool value);
		void SetSettingsPanelVisibility(bool value);
		void SetAccumulativeBonusPanelVisibility(bool value);

		/// <summary>
		/// Builds, but does not run, the level complete window task. It needs a non-null completion
		/// delegate along with the stars multiplier and coins.
		/// </summary>
		[NotNull]
		IShowLevelCompleteWindowTask CreateShowLevelCompletedWindow(
			[NotNull] IGameplayLevelCompleteDelegate gameplayLevelCompleteDelegate, int starsMultiplier,
			int coins
		);

		/// <summary>
		/// goals is not marked NotNull. showNum is passed through to the window task.
		/// CloseAddMovesWindow closes this window from outside the task.
		/// </summary>
		[NotNull]
		ITask<object> CreateShowAddMovesWindow(
			IModelList<IGoal> goals,
			int showNum
		);

		/// <summary>
		/// Both the booster inventory item and the game parameters must be non-null.
		/// </summary>
		[NotNull]
		ITask<object> CreatePurchaseBooster(
			[NotNull] IInventoryItem<BoosterType, IBoosterProduct> booster,
			[NotNull] IGameParams gameParams
		);

		void CloseAddMovesWindow();
	}
}
