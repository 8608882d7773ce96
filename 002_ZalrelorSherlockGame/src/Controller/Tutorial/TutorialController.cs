/*
 * Picks which tutorial to show and runs them one at a time. After Setup checks and stores its
 * dependencies, RunTutorial subscribes to player, window, investigation, screen and preloader
 * changes. Each change only marks a pending refresh through the update manager, and Update then
 * rebuilds the candidate list and starts one if none is running. A candidate is a tutorial from
 * TutorialDataProvider that is not current, not completed by the player, not failed earlier, and
 * whose requirements all pass. When a task finishes, the next candidate starts; if the task
 * failed, that tutorial is excluded and the list is recomputed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Dialog;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Investigation;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Player.Tutorial;
using Zalrelor.Sherlock.Game.Model.Tutorial;
using Zalrelor.Sherlock.Game.Model.Tutorial.Requirements;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.Sherlock.Game.View.UI.Window.Tutorial;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Enum;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Task;

#pragma warning disable 618

namespace Zalrelor.Sherlock.Game.Controller.Tutorial {
	public class TutorialController : Controller, ITutorialController, IUpdatable {
		private IPlayerController _playerController;
		private IInvestigationController _investigationController;
		private IWindowController _windowController;
		private IDialogController _dialogController;
		private IUIController _uiController;
		private IGameController _gameController;
		private IUpdateManager _updateManager;

		[DisposeMode(DisposeModeType.Required)]
		private ITutorialModelFactory _modelFactory;
		[DisposeMode(DisposeModeType.Required)]
		private ITutorialTaskFactory _taskFactory;

		/// <summary>
		/// The running task. ShowTutorial refuses to start another while this is set, and
		/// OnTutorialComplete clears it before the next one is chosen.
		/// </summary>
		private ITutorialTask _currentTutorial;
		/// <summary>
		/// Candidates from the last UpdateAvailableTutorials pass. InternalRunTutorial pops from
		/// this list, so after a success the next tutorial is taken from it without rechecking
		/// requirements.
		/// </summary>
		private IList<TutorialData> _availableTutorials;
		/// <summary>
		/// Ids of tutorials whose task ended with an error. Created on the first failure and
		/// emptied only on dispose, so a failed tutorial is skipped for the rest of this
		/// controller's life.
		/// </summary>
		private IList<string> _failedTutorials;
		/// <summary>
		/// Windows whose shown callback this controller currently holds: open-list windows that are
		/// neither Opened nor Closing. Null when there are none.
		/// </summary>
		private List<IUIWindow> _watchedWindows;
		/// <summary>
		/// Kept so its StateChanged handler can be detached when another investigation arrives or
		/// on dispose.
		/// </summary>
		private IInvestigation _investigation;

		[DisposeMode(DisposeModeType.Required)]
		private IUITutorialWindow _tutorialWindow;

		/// <summary>
		/// Кеш для определения завершенных обучений.
		/// </summary>
		private IDictionary<string, bool> _completedBuffer;

		/// <summary>
		/// Guards RunTutorial against a second call; reset only on dispose.
		/// </summary>
		private bool _running;

		/// <summary>
		/// True while a refresh is registered with the update manager, so a burst of events
		/// registers only once.
		/// </summary>
		private bool _waitForUpdate;

		protected override LogSection defaultLogSection {
			get { return LogSection.Tutorial; }
		}

		/// <summary>
		/// Every dependency is required. A null one throws before anything is stored, so a failed
		/// call leaves the controller unchanged.
		/// </summary>
		public void Setup(IPlayerController playerController,
		                  IInvestigationController investigationController,
		                  IWindowController windowController,
		                  IDialogController dialogController,
		                  IUIController uiController,
		                  IGameController gameController,
		                  IUpdateManager updateManager,
		                  ITutorialModelFactory modelFactory,
		                  ITutorialTaskFactory taskFactory) {
			if (playerController == null) {
				throw new ArgumentNullException("playerController");
			}
			if (investigationController == null) {
				throw new ArgumentNullException("investigationController");
			}
			if (windowController == null) {
				throw new ArgumentNullException("windowController");
			}
			if (dialogController == null) {
				throw new ArgumentNullException("dialogController");
			}
			if (uiController == null) {
				throw new ArgumentNullException("uiController");
			}
			if (gameController == null) {
				throw new ArgumentNullException("gameController");
			}
			if (updateManager == null) {
				throw new ArgumentNullException("updateManager");
			}
			if (modelFactory == null) {
				throw new ArgumentNullException("modelFactory");
			}
			if (taskFactory == null) {
				throw new ArgumentNullException("taskFactory");
			}

			this._playerController = playerController;
			this._investigationController = investigationController;
			this._windowController = windowController;
			this._dialogController = dialogController;
			this._uiController = uiController;
			this._gameController = gameController;
			this._updateManager = updateManager;
			this._modelFactory = modelFactory;
			this._taskFactory = taskFactory;

			this.SetupComplete();
		}

		public void RunTutorial() {
			this.CheckIsSetupCompleted();

			if (this._running) {
				throw new InvalidOperationException("Repeated tutorial run.");
			}

			this._running = true;

			this.Trace("Run");

			// Only level changes of the player are acted on; see OnPlayerPropertyChanged.
			var player = this._playerController.current;
			this.AddPropertyChangedHandler(player, this.OnPlayerPropertyChanged);

			this._windowController.OpenedWindowsChanged += this.OnOpenedWindowsChanged;
			this._investigationController.NewInvestigation += this.OnNewInvestigation;
			// An investigation may already exist before this subscription, so it is attached
			// directly instead of waiting for the event.
			if (this._investigationController.investigation != null) {
				this.OnNewInvestigation();
			}

			this._uiController.ScreenChanged += this.OnScreenChanged;
			this._uiController.PreloaderStateChanged += this.OnPreloaderStateChanged;

			// Tries to start a tutorial right away rather than waiting for the first event.
			this.UpdateAndRun();
		}

		/// <summary>
		/// Starts a given tutorial directly. It throws instead of queueing when one is already
		/// running.
		/// </summary>
		public void ShowTutorial(TutorialData data) {
			if (data == null) {
				throw new ArgumentNullException("data");
			}
			if (this._currentTutorial != null) {
				throw new InvalidOperationException("There is current tutorial: " + this._currentTutorial);
			}

			SAnalytics.app.TutorialStart(data.tutorialId);

			var task = this.CreateTutorialTask(data);
			// Set before Execute so that a task finishing synchronously still matches in
			// OnTutorialComplete, which rejects results whose task is not _currentTutorial.
			this._currentTutorial = task;
			task.Execute(this.OnTutorialComplete);
		}

		/// <summary>
		/// All requirements must hold. The loop stops at the first failure, and an empty array
		/// passes.
		/// </summary>
		public bool CheckRequirements<TRequirement>(TRequirement[] requirements)
			where TRequirement : ITutorialStepRequirement {
			if (requirements == null) throw new ArgumentNullException("requirements");

			for (int i = 0, len = requirements.Length; i < len; i++) {
				if (!this.CheckRequirement(requirements[i])) {
					return false;
				}
			}

			return true;
		}

		public IShowTutorialWindowTask CreateShowTutorialWindowTask(ITutorialStep step) {
			// The tutorial window is created once from its prefab and reused for every later step;
			// the controller disposes it.
			if (this._tutorialWindow == null) {
				this._tutorialWindow = this.CreateWindowFromPrefab<IUITutorialWindow>(this._windowController,
				                                                                      this._windowController.prefabProvider.tutorial);
			}

			return this._taskFactory.CreateShowWindow(this._tutorialWindow, step);
		}

		public void TutorialDidComplete(ITutorialComplete data) {
			this._playerController.current.CompleteTutorial(data);
		}

		public bool IsTutorialWindowOpened() {
			return this._tutorialWindow != null && this._windowController.IsWindowOpened(this._tutorialWindow);
		}

		// Обновляет доступные обучения
		public void Update() {
			// The pending flag is cleared first, so events raised during this pass (for example by
			// a tutorial starting) can register a new refresh instead of being dropped.
			this.CancelUpdate();
			this.UpdateAndRun();
		}

		protected override void DoManagedDispose() {
			// Dropped first so no pending refresh runs against the fields cleared below.
			this.CancelUpdate();

			this._playerController = null;
			this._dialogController = null;
			this._gameController = null;

			if (this._windowController != null) {
				this._windowController.OpenedWindowsChanged -= this.OnOpenedWindowsChanged;
				this._windowController = null;
			}

			if (this._investigationController != null) {
				this._investigationController.NewInvestigation -= this.OnNewInvestigation;
				this._investigationController = null;
			}

			if (this._uiController != null) {
				this._uiController.ScreenChanged -= this.OnScreenChanged;
				this._uiController.PreloaderStateChanged -= this.OnPreloaderStateChanged;
				this._uiController = null;
			}

			this._updateManager = null;

			// The factories and the window are owned here and disposed. The controllers are only
			// dereferenced, after their events are detached.
			this._modelFactory?.Dispose();
			this._modelFactory = null;
			this._taskFactory?.Dispose();
			this._taskFactory = null;

			this._tutorialWindow?.Dispose();
			this._tutorialWindow = null;

			this._running = false;

			this._completedBuffer?.Clear();
			this._completedBuffer = null;

			this._failedTutorials?.Clear();
			this._failedTutorials = null;
			if (this._watchedWindows != null) {
				// Shown callbacks are removed before the pooled list is handed back to
				// BufferUtils, so windows shown later no longer reach OnWindowShown.
				for (int i = 0, len = this._watchedWindows.Count; i < len; i++) {
					this._watchedWindows[i].RemoveShownCallback(this.OnWindowShown);
				}

				BufferUtils<IUIWindow>.Clear(this._watchedWindows);
				this._watchedWindows = null;
			}

			if (this._investigation != null) {
				this.RemoveListeners(this._investigation);
				this._investigation = null;
			}
		}

		private void UpdateAndRun() {
			this.UpdateAvailableTutorials();
			this.InternalRunTutorial();
		}

		private void InternalRunTutorial() {
			if (this._currentTutorial == null) {
				// Takes a candidate out of the list; a null result starts nothing.
				var tutorial = this._availableTutorials.Pop();
				if (tutorial != null) {
					this.ShowTutorial(tutorial);
				}
			}
		}

		/// <summary>
		/// Обновляет текущий список доступных обучений.
		/// </summary>
		private void UpdateAvailableTutorials() {
			// The list and the dictionary are reused between passes. Both are cleared, here or at
			// the end, so no entry carries over.
			var list = this._availableTutorials ?? (this._availableTutorials = new List<TutorialData>());
			list.Clear();

			var failed = this._failedTutorials;
			var completed = this._completedBuffer ?? (this._completedBuffer = new Dictionary<string, bool>());

			var completedTutors = this._playerController.current.completedTutorials;
			for (int i = 0, len = completedTutors.Length; i < len; i++) {
				// Completed ids go into a dictionary, so each tutorial below is checked with a key
				// lookup instead of a scan of the player's array.
				completed[completedTutors[i].tutorialId] = true;
			}

			var currentTutorialId = this._currentTutorial?.tutorialId;
			var availableTutors = TutorialDataProvider.data;
			var availableTutorsLength = availableTutors.Length;
			for (int i = 0; i < availableTutorsLength; i++) {
				var td = availableTutors[i];
				// The running tutorial is skipped so it is not offered twice. For example, an
				// Update while tutorial A runs leaves A out even if its requirements still pass.
				if (currentTutorialId == td.tutorialId) continue;
				if (completed.ContainsKey(td.tutorialId)) continue;
				if (failed?.Contains(td.tutorialId) == true) continue;
				if (!this.IsTutorialAvailable(td)) continue;
				list.Add(td);
			}

			this.Trace(list.Count == 0 ? "There is no available tutorials" : 
				"Available tutorials: " + list.GetStringRepresentationSimple());
			// Emptied after use, so the next pass reflects only the player's completions at that
			// time.
			completed.Clear();
			this._availableTutorials = list;
		}

		/// <summary>
		/// Возвращает, что обучение доступно (игрок выполнил все необходимые требования).
		/// </summary>
		/// <param name="data">Данные обучения.</param>
		private bool IsTutorialAvailable(TutorialData data) {
			return this.CheckRequirements(data.requirements);
		}

		/// <summary>
		/// Создает задачу запуска обучения.
		/// </summary>
		/// <returns>The tutorial task.</returns>
		/// <param name="data">Data.</param>
		private ITutorialTask CreateTutorialTask(TutorialData data) {
			return this._taskFactory.CreateTutorialTask(data);
		}

		private void OnTutorialComplete(ITaskResult<ITask<object>, object> res) {
			// A result from a task that is no longer current is logged and ignored, and the
			// running tutorial is left alone.
			if (this._currentTutorial != res.task) {
				ULog.Error("OnTutorialComplete not for current tutorial. Res: " + res + ", current: " + this._currentTutorial);
				return;
			}

			var tutorialId = this._currentTutorial.tutorialId;
			this._currentTutorial = null;

			if (res.error == null) {
				SAnalytics.app.TutorialComplete(tutorialId);
				// On success the next candidate comes from the list built earlier, without a new
				// requirement check.
				this.InternalRunTutorial();
			} else {
				ULog.Error("Tutorial <" + tutorialId + "> failed: " + res.error);

				if (this._failedTutorials == null) {
					this._failedTutorials = new List<string>();
				}

				// Recorded so that UpdateAndRun below leaves it out; otherwise the same tutorial
				// would start again at once if its requirements still held.
				this._failedTutorials.Add(tutorialId);

				this.UpdateAndRun();
			}
		}

		private bool CheckRequirement(ITutorialStepRequirement requirement) {
			// Dispatches by requirement type. An unknown type logs an error and returns false,
			// which keeps that tutorial unavailable.
			switch (requirement) {
				case TutorialRequiredLevel l:
					return this.CheckLevel(l);

				case TutorialRequiredScreen s:
					return this.CheckScreen(s);

				case TutorialRequiredScreenUIElementsShown s:
					return this.CheckScreenUIElementsShown(s);

				case TutorialRequiredWindow w:
					return this.CheckWindow(w);

				case TutorialRequiredFieldIdle f:
					return this.CheckFieldIdle(f);

				case TutorialRequiredGameState f:
					return this.CheckGameState(f);

				case TutorialRequiredAnimationNotRunning a:
					return this.CheckIfAnimationNotRunning(a);

				case TutorialRequiredNoWindows nw:
					return this.CheckNoWindows(nw);

				case TutorialRequiredPreloaderState nw:
					return this.CheckPreloaderState(nw);

				case TutorialRequiredInvestigationProgress p:
					return this.CheckInvestigationProgress(p);

				default:
					ULog.Error("Unsupported requirement: " + requirement + " (type: " +
					                requirement.GetType().Name + ")");
					return false;
			}
		}

		private bool CheckLevel(TutorialRequiredLevel requirement) {
			var player = this._playerController.current;
			// A missing player fails the requirement; otherwise relation.Check compares the
			// player's level with the required level.
			return (player != null) && requirement.relation.Check(player.level, requirement.level);
		}

		private bool CheckInvestigationProgress(TutorialRequiredInvestigationProgress requirement) {
			var inv = this._investigationController.investigation;
			var chapter = inv?.chapter;
			if (chapter == null) return false;

			// Less with mission 0 means an earlier chapter, ordered by season and then by chapter.
			// For season 2 chapter 3: season 1 chapter 9 passes, season 2 chapter 2 passes, and
			// season 2 chapter 3 fails.
			if (requirement.relation == MathRelation.Less && requirement.missionNum == 0) {
				return chapter.season < requirement.season || (chapter.season == requirement.season &&
				                                               chapter.num < requirement.chapter);
			}

			// Every remaining case applies only inside the named chapter.
			if (chapter.season != requirement.season || chapter.num != requirement.chapter) return false;
			// With mission 0 the relation is about the whole chapter: Greater means the
			// investigation is completed (its prize is received), any other relation means it is
			// still in process.
			if (requirement.missionNum == 0) {
				return (requirement.relation == MathRelation.Greater)
					       ? inv.isGotPrize
					       : inv.state == InvestigationState.InProgress && !inv.isGotPrize;
			}

			var mission = inv.GetMissionByNum(requirement.missionNum);
			if (mission == null) {
				ULog.Error("Invalid mission num in requirement: " + requirement);
				return false;
			}

			// The required action index must address an action of the mission; an out-of-range
			// index is a data error and fails.
			if (mission.actions.Length <= requirement.actionIndex) {
				ULog.Error("Invalid action index in requirement: " + requirement);
				return false;
			}

			var availableMissions = inv.GetAvailableMissions();
			// A mission with no current action counts as past all its actions. With 3 actions,
			// actionIndex becomes 3, which is greater than any valid required index.
			var actionIndex = (mission.currentAction != null) ? mission.GetActionIndex(mission.currentAction) : mission.actions.Length;
			// Example with the current action at index 1 and a required index of 1: Equal and
			// Greater|Equal pass if the mission is available, while Less and Greater fail. With a
			// required index of 2, Less passes while the mission is uncompleted. Any other
			// relation value falls to the default case and fails.
			switch(requirement.relation) {
				case MathRelation.Equal:
					return availableMissions.Contains(mission) && actionIndex == requirement.actionIndex;

				// Less also holds for an uncompleted mission that is not available yet, whatever
				// its action index.
				case MathRelation.Less:
					return (!mission.isCompleted) &&
						(!availableMissions.Contains(mission) || actionIndex < requirement.actionIndex);

				case MathRelation.Greater:
					return mission.isCompleted || actionIndex > requirement.actionIndex;

				case MathRelation.Greater | MathRelation.Equal:
					return mission.isCompleted || actionIndex > requirement.actionIndex ||
						(availableMissions.Contains(mission) && actionIndex == requirement.actionIndex);

				default:
					ULog.Error("Invalid relation in requirement: " + requirement.relation);
					return false;
			}
		}

		private bool CheckWindow(TutorialRequiredWindow requirement) {
			var windows = this._windowController.openedWindows;
			if (windows == null) return false;

			for (int i = 0, len = windows.Count; i < len; i++) {
				var window = windows[i];
				// The first entry for the required window decides. It must be fully Opened, so a
				// window that is still opening or is closing fails.
				if (window.window == requirement.window) {
					return window.state == WindowState.Opened;
				}
			}

			return false;
		}

		private bool CheckNoWindows(TutorialRequiredNoWindows requirement) {
			// Проверяем, что нет открытых окон
			var windows = this._windowController.openedWindows;
			// With an except list, every open window must appear in it. Without one, any open
			// window fails.
			if (windows != null && windows.Count > 0) {
				if (requirement.except != null) {
					for (int i = 0, len = windows.Count; i < len; i++) {
						if (!requirement.except.Contains(windows[i].window))
							return false;
					}
				} else {
					return false;
				}
			}

			// Проверяем, что не показан диалог
			if (requirement.noDialog && this._dialogController.isDialogShowing) {
				return false;
			}

			return true;
		}

		private bool CheckFieldIdle(TutorialRequiredFieldIdle requirement) {
			return this._gameController.isFieldIdle;
		}

		private bool CheckGameState(TutorialRequiredGameState requirement) {
			return this._gameController.gameState == requirement.state;
		}

		private bool CheckIfAnimationNotRunning(TutorialRequiredAnimationNotRunning requirement) {
			return !this._gameController.CheckIfAnimationRunning(requirement.animationId);
		}

		private bool CheckScreen(TutorialRequiredScreen requirement) {
			return this._uiController.currentScreen == requirement.screenId;
		}

		private bool CheckScreenUIElementsShown(TutorialRequiredScreenUIElementsShown requirement) {
			return this._uiController.isScreenElementsShown(requirement.types);
		}

		private bool CheckPreloaderState(TutorialRequiredPreloaderState requirement) {
			return this._uiController.isPreloaderActive == requirement.isActive;
		}

		private void OnPlayerPropertyChanged(object sender, PropertyChangedEventArgs args) {
			// Of the player's properties, only level feeds a requirement checked here.
			if (args.Has(nameof(IPlayer.level))) {
				this.NeedToUpdateAvailable();
			}
		}

		private void OnOpenedWindowsChanged(object sender, EventArgs args) {
			var windows = this._windowController.openedWindows;
			var buffer = this._watchedWindows;
			List<IUIWindow> newBuffer = null;
			// Windows that are neither Opened nor Closing get a shown callback, because their
			// later opening can satisfy a requirement without changing the open list.
			if (windows != null && windows.Count > 0) {
				newBuffer = BufferUtils<IUIWindow>.Get();
				for (int i = 0, len = windows.Count; i < len; i++) {
					var w = windows[i];
					var needToWatch = (w.state != WindowState.Opened) &&
					                  (w.state != WindowState.Closing);
					// Removing a window from the old buffer marks it as handled. Example: old
					// buffer {A,B}, open list {A,C}. A keeps or drops its callback by its state, C
					// gets one if needed, and B, left behind in the old buffer, loses its callback
					// below.
					if (buffer?.Remove(w) == true) {
						if (!needToWatch) {
							w.RemoveShownCallback(this.OnWindowShown);
						}
					} else if (needToWatch) {
						w.AddShownCallback(this.OnWindowShown);
					}

					if (needToWatch) {
						newBuffer.Add(w);
					}
				}
			}

			if (buffer != null) {
				for (int i = 0, len = buffer.Count; i < len; i++) {
					buffer[i].RemoveShownCallback(this.OnWindowShown);
				}

				// The old list goes back to the pool; newBuffer stays null when no windows are
				// open.
				BufferUtils<IUIWindow>.Clear(buffer);
			}

			this._watchedWindows = newBuffer;

			this.NeedToUpdateAvailable();
		}

		private void OnWindowShown(IUIWindow window) {
			// One-shot: the callback is removed at the first showing, then a refresh is requested.
			window.RemoveShownCallback(this.OnWindowShown);
			this.NeedToUpdateAvailable();
		}

		/// <summary>
		/// The default arguments let RunTutorial call this directly as well as through the event.
		/// </summary>
		private void OnNewInvestigation(object sender = null, EventArgs e = null) {
			// StateChanged is detached from the previous investigation so it no longer requests
			// refreshes.
			if (this._investigation != null) {
				this.RemoveListeners(this._investigation);
			}

			var investigation = this._investigationController.investigation;
			this._investigation = investigation;
			if (investigation != null) {
				investigation.StateChanged += this.NeedToUpdateAvailable;

				var missions = investigation.missions;
				for (int i = 0, len = missions.Length; i < len; i++) {
					var m = missions[i];
					// Completed missions are not watched; an incomplete one is watched until
					// OnMissionChanged sees it completed.
					if (!m.isCompleted) {
						this.AddPropertyChangedHandler(m, this.OnMissionChanged);
					}
				}
			}

			this.NeedToUpdateAvailable();
		}

		private void OnPreloaderStateChanged(object sender, EventArgs e) {
			this.NeedToUpdateAvailable();
		}

		private void OnScreenChanged(object sender, Screen e) {
			this.NeedToUpdateAvailable();
		}

		private void RemoveListeners(IInvestigation investigation) {
			investigation.StateChanged -= this.NeedToUpdateAvailable;
		}
		private void OnMissionChanged(object sender, PropertyChangedEventArgs args) {
			// Only completion and current-action changes feed investigation-progress requirements.
			if (args.Has(nameof(IMission.isCompleted), nameof(IMission.currentAction))) {
				var mission = (IMission)sender;

				if (mission.isCompleted) {
					this.RemovePropertyChangedHandler(mission, this.OnMissionChanged);
				}

				this.NeedToUpdateAvailable();
			}
		}

		/// <summary>
		/// Overload with an event signature, so it can be subscribed to StateChanged and detached
		/// by RemoveListeners.
		/// </summary>
		private void NeedToUpdateAvailable(object sender, EventArgs e) {
			this.NeedToUpdateAvailable();
		}

		private void NeedToUpdateAvailable() {
			if (this._waitForUpdate) return;

			this._waitForUpdate = true;
			this._updateManager.RegisterForUpdate(this);
		}

		private void CancelUpdate() {
			// Only cancels a registration this controller made, which keeps the flag and the
			// update manager in step.
			if (!this._waitForUpdate) return;

			this._waitForUpdate = false;
			this._updateManager.CancelUpdate(this);
		}
	}
}
