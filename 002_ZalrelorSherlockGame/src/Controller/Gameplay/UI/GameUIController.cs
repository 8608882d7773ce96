/*
 * Connects the in-game screen view to the gameplay, settings, window and diagnostic controllers.
 * Setup checks and stores the dependencies, creates renderer factories for boosters and goals, and
 * gives them to the game panel with this controller as the booster context. OnReadyUIView then
 * subscribes the settings-panel buttons, and DoManagedDispose removes the same callbacks. A
 * booster goes through ApplyTrigger: it is either bought, or remembered in _activeBooster while
 * the fill cover is shown, and later either consumed by ApplyBooster or dropped by CancelBooster.
 * The end-level and add-moves windows are built from prefabs on first use and reused, and the
 * settings panel is shown or hidden only through tasks, one running at a time.
 */
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.View.UI.Cover;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.GamePanel;
using Zalrelor.Sherlock.Game.View.UI.Screen;
using UnityEngine;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.View.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Settings;
using Zalrelor.Sherlock.Game.View.UI.Window.Level;
using Zalrelor.Sherlock.Game.Controller.Diagnostic;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Gameplay.History;
using Zalrelor.Sherlock.Game.View.UI.Window.Moves;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.UI.Gameplay;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Game.Model.Settings;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.UI {
	/// <summary>
	/// Контроллер UI игры.
	/// </summary>
	public class GameUIController
	: Controller,
	  IGameUIController,
	  IBoosterContext {
		// Initialized in Setup:
		private IGameView _gameView;
		/// <summary>
		/// All of these are assigned in Setup after the null checks and cleared in
		/// DoManagedDispose, so the members that use them must run after Setup and before disposal.
		/// </summary>
		private IUIController _uiController;
		private IGameController _gameController;
		private ISettingsController _settingsController;
		private IWindowController _windowController;
		private IGameUITaskFactory _taskFactory;
		private IGameScreenUIView _gameScreenUIView;
		private IDiagnosticController _diagnosticController;
		private IGameplayHistoryController _gameplayHistoryController;

		// Used variables:
		/// <summary>
		/// Хранит бустер для последующей активации после наложения крышки.
		/// </summary>
		private IInventoryItem<BoosterType, IBoosterProduct> _activeBooster;

		/// <summary>
		/// Holds the last show or hide task for the settings panel. ToggleSettingsPanel ignores new
		/// requests while this task is executing.
		/// </summary>
		private ITask<object> _settingsPanelTask;
		/// <summary>
		/// Taken once from the settings controller in Setup. The sound and music toggles read their
		/// current flags from this object.
		/// </summary>
		private ILocalSettings _localSettings;

		/// <summary>
		/// Each window is created from its prefab on the first request, reused by every later show
		/// task, and disposed in DoManagedDispose.
		/// </summary>
		private IUIEndLevelPopupWindow _levelCompletedWindow;
		private IUIAddMovesWindow _addMovesWindow;

		/// <summary>
		/// Created in Setup by the common factory and owned here, so both are disposed in
		/// DoManagedDispose.
		/// </summary>
		private IDataRendererFactory<IInventoryItem<BoosterType, IBoosterProduct>> _boosterRendererFactory;
		private IDataRendererFactory<IGoal> _goalRendererFactory;
		protected override LogSection defaultLogSection
			=> LogSection.UI;

		#region Setup methods
		/// <summary>
		/// Throws ArgumentNullException for the first null argument, in the listed order, before
		/// any field is assigned, so a failed call leaves the controller unchanged.
		/// </summary>
		public void Setup(
			IGameController gameController,
			IUIController uiController,
			ISettingsController settingsController,
			IWindowController windowController,
			IDiagnosticController diagnosticController,
			IGameplayHistoryController gameplayHistoryController,
			ICommonFactory commonFactory,
			IGameUITaskFactory taskFactory,
			IGameScreenUIView gameScreenUIView,
			IGameView gameView
		) {
			if (gameController == null) {
				throw new System.ArgumentNullException(nameof(gameController));
			} else if (uiController == null) {
				throw new System.ArgumentNullException(nameof(uiController));
			} else if (settingsController == null) {
				throw new System.ArgumentNullException(nameof(settingsController));
			} else if (windowController == null) {
				throw new System.ArgumentNullException(nameof(windowController));
			} else if (diagnosticController == null) {
				throw new System.ArgumentNullException(nameof(diagnosticController));
			} else if (gameplayHistoryController == null) {
				throw new System.ArgumentNullException(nameof(gameplayHistoryController));
			} else if (commonFactory == null) {
				throw new System.ArgumentNullException(nameof(commonFactory));
			} else if (taskFactory == null) {
				throw new System.ArgumentNullException(nameof(taskFactory));
			} else if (gameScreenUIView == null) {
				throw new System.ArgumentNullException(nameof(gameScreenUIView));
			} else if (gameView == null) {
				throw new System.ArgumentNullException(nameof(gameView));
			}

			_gameView = gameView;
			_uiController = uiController;
			_gameController = gameController;
			_settingsController = settingsController;
			_windowController = windowController;
			_taskFactory = taskFactory;
			_gameScreenUIView = gameScreenUIView;
			_localSettings = _settingsController.localSettings;
			_diagnosticController = diagnosticController;
			_gameplayHistoryController = gameplayHistoryController;

			_boosterRendererFactory = commonFactory.CreateDataRendererFactory<IInventoryItem<BoosterType, IBoosterProduct>>();
			_goalRendererFactory = commonFactory.CreateDataRendererFactory<IGoal>();

			var gamePanel = _gameScreenUIView.gamePanelView;
			gamePanel.SetBoosterRendererFactory(_boosterRendererFactory);
			gamePanel.SetGoalRendererFactory(_goalRendererFactory);
			// The game panel's booster renderers get this controller as their IBoosterContext.
			gamePanel.SetBoosterRendererContext(this);

			// Called last, after all fields and the panel wiring are in place.
			SetupComplete();
		}

		/// <summary>
		/// Must run after Setup because it reads _gameScreenUIView. DoManagedDispose removes these
		/// same five callbacks.
		/// </summary>
		public void OnReadyUIView() {
			_gameScreenUIView.settingsButton.AddTriggerCallback(OnSettingsButtonTriggered);
			_gameScreenUIView.settingsPanel.exitButton.AddTriggerCallback(OnExitButtonTriggered);
			_gameScreenUIView.settingsPanel.musicButton.AddTriggerCallback(OnMusicButtonClick);
			_gameScreenUIView.settingsPanel.soundButton.AddTriggerCallback(OnSoundButtonClick);
			_gameScreenUIView.settingsPanel.sendReportButton.AddTriggerCallback(OnSendReportButtonTriggered);
		}
		#endregion Setup methods

		#region Public methods
		public void SetGamePanelVisibility(bool value) {
			_gameScreenUIView.gamePanelView.SetActive(value);
		}

		/// <summary>
		/// Shows or hides only the settings button, not the settings panel itself.
		/// </summary>
		public void SetSettingsPanelVisibility(bool value) {
			_gameScreenUIView.settingsButton.SetActive(value);
		}

		public void SetAccumulativeBonusPanelVisibility(bool value) {
			_gameScreenUIView.accumulativeBonusView.SetActive(value);
		}

		/// <summary>
		/// Throws on a null delegate. The endLevelPopup window is built only on the first call and
		/// the same instance goes to every task.
		/// </summary>
		public IShowLevelCompleteWindowTask CreateShowLevelCompletedWindow(IGameplayLevelCompleteDelegate gameplayLevelCompleteDelegate, int starsMultiplier, int coins) {
			if (gameplayLevelCompleteDelegate == null) {
				throw new System.ArgumentNullException(nameof(gameplayLevelCompleteDelegate));
			}

			var wc = _windowController;
			_levelCompletedWindow ??= CreateWindowFromPrefab<IUIEndLevelPopupWindow>(wc, wc.prefabProvider.endLevelPopup);

			return _taskFactory.CreateShowLevelCompletedWindow(_levelCompletedWindow, gameplayLevelCompleteDelegate, starsMultiplier, coins);
		}

		public ITask<object> CreateShowAddMovesWindow(IModelList<IGoal> goals, int showNum) {
			// Because the factory calls ShowAddMovesWindowTask.Setup, an empty goal list or a
			// showNum below one throws here, when the task is created.
			_addMovesWindow ??= CreateWindowFromPrefab<IUIAddMovesWindow>(_windowController, _windowController.prefabProvider.addMoves);

			return _taskFactory.CreateShowAddMovesWindow(_addMovesWindow, goals, showNum);
		}

		/// <summary>
		/// Покупает бустер.
		/// </summary>
		public ITask<object> CreatePurchaseBooster(IInventoryItem<BoosterType, IBoosterProduct> booster, IGameParams gameParams) {
			return _taskFactory.CreatePurchaseBooster(booster, gameParams);
		}

		/// <summary>
		/// Returns without doing anything when the product is missing or unavailable. With a count
		/// of zero or less, the booster is bought using the current gameplay params. Otherwise the
		/// booster is remembered, and the cover is shown only if the game controller accepts the
		/// activation. If activation is refused, _activeBooster stays set until ApplyBooster or
		/// CancelBooster.
		/// </summary>
		public void ApplyTrigger(IInventoryItem<BoosterType, IBoosterProduct> value) {
			var product = value.product;

			if (product == null || !product.isAvailable) {
				return;
			}

			if (value.count <= 0) {
				this.ExecuteTask(CreatePurchaseBooster(value, _gameController.gameplay.gameParams));
			} else {
				// Stored before activation is requested, because ApplyBooster later takes the
				// booster from this field.
				_activeBooster = value;

				if (_gameController.ActivateBooster(product.type)) {
					// Old holes are cleared first so that the new cover has exactly two openings:
					// the grid with radius -1 and the booster button with its own corner radius.
					_uiController.ClearFillCoverHoles();
					_uiController.ShowFillCover();

					var gridRect = _gameView.fieldView.background.GetHighlightRect();
					var boosterButtonRect = _gameScreenUIView.gamePanelView.GetBoosterHighlightRect(value);

					_uiController.AddFillCoverHole(gridRect, -1);
					_uiController.AddFillCoverHole(boosterButtonRect.rect, boosterButtonRect.cornerRadius);
				}
			}
		}

		/// <summary>
		/// Hides the cover only. _activeBooster is kept for ApplyBooster.
		/// </summary>
		public void Activated() {
			_uiController.HideFillCover();
		}

		/// <summary>
		/// The field is read and cleared before the task runs, so a second call only logs a warning
		/// and cannot apply the booster twice. CreateApplyBooster throws if the booster item is not
		/// active.
		/// </summary>
		public void ApplyBooster() {
			var value = _activeBooster;
			
			_activeBooster = null;

			if (value == null) {
				LogWarn("Active booster is null");

				return;
			}
			
			this.ExecuteTask(_taskFactory.CreateApplyBooster(value));
		}

		/// <summary>
		/// Drops the remembered booster without applying it and removes the cover shown by
		/// ApplyTrigger.
		/// </summary>
		public void CancelBooster() {
			_activeBooster = null;
			_uiController.HideFillCover();
		}

		public IList<BoosterType> GetSelectedBoosters() {
			return null;
		}

		/// <summary>
		/// Does nothing unless the window was created and the window controller reports it as open.
		/// </summary>
		public void CloseAddMovesWindow() {
			var window = _addMovesWindow;
			if (window != null && _windowController.IsWindowOpened(window)) {
				window.Close();
			}
		}
		#endregion Public methods

		#region Protected & Private methods
		/// <summary>
		/// Callbacks are removed only while the view is still set, so a second dispose skips that
		/// step. The windows and renderer factories are disposed because this controller created
		/// them; the other dependencies are only released.
		/// </summary>
		protected override void DoManagedDispose() {
			if (_gameScreenUIView != null) {
				_gameScreenUIView.settingsButton.RemoveTriggerCallback(OnSettingsButtonTriggered);
				_gameScreenUIView.settingsPanel.exitButton.RemoveTriggerCallback(OnExitButtonTriggered);
				_gameScreenUIView.settingsPanel.musicButton.RemoveTriggerCallback(OnMusicButtonClick);
				_gameScreenUIView.settingsPanel.soundButton.RemoveTriggerCallback(OnSoundButtonClick);
				_gameScreenUIView.settingsPanel.sendReportButton.RemoveTriggerCallback(OnSendReportButtonTriggered);

				_gameScreenUIView = null;
			}

			_gameView = null;
			_uiController = null;
			_gameController = null;
			_windowController = null;
			_settingsController = null;
			_taskFactory = null;
			_diagnosticController = null;
			_gameplayHistoryController = null;

			_levelCompletedWindow?.Dispose();
			_levelCompletedWindow = null;
			
			_addMovesWindow?.Dispose();
			_addMovesWindow = null;

			_boosterRendererFactory?.Dispose();
			_boosterRendererFactory = null;
			_goalRendererFactory?.Dispose();
			_goalRendererFactory = null;

			_activeBooster = null;
			_settingsPanelTask = null;
			_localSettings = null;
		}

		private void OnSettingsButtonTriggered(ITrigger trigger) {
			// The new state is the opposite of the panel's current isSelfActive.
			ToggleSettingsPanel(!_gameScreenUIView.settingsPanel.isSelfActive);
		}

		private void OnSendReportButtonTriggered(ITrigger trigger) {
			// Doubled braces in the interpolated string produce literal braces, so a history of
			// abc becomes "Game history: {abc}".
			_diagnosticController.ShowUserReportWindow(
				$"Game history: {{{_gameplayHistoryController.GetHistory()}}}",
				true,
				DiagnosticSendSpace.GameSettingsPanel
			);

			ToggleSettingsPanel(false);
		}

		/// <summary>
		/// Hides the panel before leaving the level. If a panel task is still running, the hide
		/// request is dropped.
		/// </summary>
		private void OnExitButtonTriggered(ITrigger trigger) {
			ToggleSettingsPanel(false);
			_gameController.ExitLevel();
		}
		
		private void OnSoundButtonClick(ITrigger trigger) {
			// Flips the stored flag, for example enabled becomes disabled. The music button below
			// does the same.
			_settingsController.SetSoundEnabled(!_localSettings.isSoundEnabled);
		}

		private void OnMusicButtonClick(ITrigger trigger) {
			_settingsController.SetMusicEnabled(!_localSettings.isMusicEnabled);
		}
		
		/// <summary>
		/// Requests made while the previous task is executing are dropped, not queued. For example,
		/// a second quick tap on settings does nothing. Each new task calls SetupIntercepted when
		/// it finishes.
		/// </summary>
		private void ToggleSettingsPanel(bool show) {
			if (_settingsPanelTask == null || !_settingsPanelTask.isExecuting) {
				var settingsPanel = _gameScreenUIView.settingsPanel;

				if (show) {
					_settingsPanelTask = _settingsController.CreateShowSettingsPanelTask(settingsPanel);
				} else {
					_settingsPanelTask = _settingsController.CreateHideSettingsPanelTask(settingsPanel);
				}

				_settingsPanelTask.Execute(SetupIntercepted);
			}
		}

		/// <summary>
		/// Ignores the task result, even an error, and reads the panel's actual state instead. An
		/// active panel turns on the intercepting area aimed at the panel, with OnTouchOutPanel
		/// hiding it; an inactive panel turns the area off and removes that callback.
		/// </summary>
		private void SetupIntercepted(ITaskResult<ITask<object>, object> result) {
			var panel = _gameScreenUIView.settingsPanel;
			var area = panel.raycastInterceptingArea;

			if (panel.isSelfActive) {
				area.targetCollider = panel;
				area.isEnabled = true;
				area.AddTriggerCallback(OnTouchOutPanel);
			} else {
				area.targetCollider = null;
				area.isEnabled = false;
				area.RemoveTriggerCallback(OnTouchOutPanel);
			}
		}
		private void OnTouchOutPanel(ITrigger trigger) {
			ToggleSettingsPanel(false);
		}
		#endregion Protected & Private methods
	}
}
