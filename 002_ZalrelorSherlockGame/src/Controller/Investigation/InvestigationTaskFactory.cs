/*
 * Builds the tasks that drive an investigation: starting, running and restoring it, changing
 * location, handling each kind of mission action, and playing script-driven cut scenes. The
 * constructor stores twenty controllers and services. Each Create method either creates a task
 * with new, passing the ones it needs, or resolves one through the injection base and hands it
 * per-call data through Setup. Several tasks receive this factory itself, which gives them the
 * other Create methods. Every Apply method builds a script function name and goes through
 * CreatePlayCutScene, which calls that function on the investigation's script runner and wraps the
 * returned task in a PlayCutSceneTask.
 */
using System;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Camera;
using Zalrelor.Sherlock.Game.Controller.Chapter;
using Zalrelor.Sherlock.Game.Controller.Character;
using Zalrelor.Sherlock.Game.Controller.EmbeddedScript;
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.Sherlock.Game.Controller.Location;
using Zalrelor.Sherlock.Game.Controller.Notebook;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.Prize;
using Zalrelor.Sherlock.Game.Controller.Product;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Controller.SceneSave;
using Zalrelor.Sherlock.Game.Controller.Settings;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Game.Model.SpeedUpActionTimer;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.Sherlock.Game.View.UI.Window.Mission;
using Zalrelor.Sherlock.Game.View.UI.Window.Stars;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Investigation
{
	/// <summary>
	/// Tasks built with new get their dependencies from the fields below, while tasks obtained
	/// through the base's Resolve have their dependencies filled by the injection container.
	/// </summary>
	public class InvestigationTaskFactory : FactoryByDependencyInjection, IInvestigationTaskFactory
	{
		private ILocationController _locationController;
		private IInvestigationController _investigationController;
		private IPlayerController _playerController;
		private IPrizeController _prizeController;
		private IGameService _gameService;
		private IEmbeddedScriptController _embeddedScript;
		private IResourceController _resourceController;
		private IInputController _inputController;
		private ISceneSaveController _sceneSaveController;
		private IUIController _uiController;
		private IUpdateManager _updateManager;
		private ICommonTaskFactory _commonTaskFactory;
		private IProductStorageController _productStorageController;
		private IChapterContoller _chapterController;
		private ISettingsController _settingsController;
		private ICharacterController _characterController;
		private ITimeManager _timeManager;
		private INotebookController _notebookController;
		private ISceneViewController _sceneViewController;
		private ICameraController _cameraController;

		/// <summary>
		/// All twenty controller and service arguments are checked before any of them is stored;
		/// dependencyInjection goes straight to the base constructor.
		/// </summary>
		public InvestigationTaskFactory([NotNull] ILocationController locationController,
			[NotNull] IInvestigationController investigationController,
			[NotNull] IPrizeController prizeController,
			[NotNull] IPlayerController playerController,
			[NotNull] IEmbeddedScriptController embeddedScript,
			[NotNull] IResourceController resourceController,
			[NotNull] IInputController inputController,
			[NotNull] ISceneSaveController sceneSaveController,
			[NotNull] IUIController uiController,
			[NotNull] IProductStorageController productStorageController,
			[NotNull] IChapterContoller chapterController,
			[NotNull] ISettingsController settingsController,
			[NotNull] ICharacterController characterController,
			[NotNull] INotebookController notebookController,
			[NotNull] ISceneViewController sceneViewController,
			[NotNull] ICameraController cameraController,
			[NotNull] IUpdateManager updateManager,
			[NotNull] ITimeManager timeManager,
			[NotNull] ICommonTaskFactory commonTaskFactory,
			[NotNull] IGameService gameService,
			[NotNull] IDependencyInjection dependencyInjection)
			: base(dependencyInjection)
		{
			if (locationController == null) throw new ArgumentNullException(nameof(locationController));
			if (investigationController == null) throw new ArgumentNullException(nameof(investigationController));
			if (prizeController == null) throw new ArgumentNullException(nameof(prizeController));
			if (playerController == null) throw new ArgumentNullException(nameof(playerController));
			if (gameService == null) throw new ArgumentNullException(nameof(gameService));
			if (embeddedScript == null) throw new ArgumentNullException(nameof(embeddedScript));
			if (resourceController == null) throw new ArgumentNullException(nameof(resourceController));
			if (inputController == null) throw new ArgumentNullException(nameof(inputController));
			if (sceneSaveController == null) throw new ArgumentNullException(nameof(sceneSaveController));
			if (uiController == null) throw new ArgumentNullException(nameof(uiController));
			if (timeManager == null) throw new ArgumentNullException(nameof(timeManager));
			if (productStorageController == null) throw new ArgumentNullException(nameof(productStorageController));
			if (chapterController == null) throw new ArgumentNullException(nameof(chapterController));
			if (settingsController == null) throw new ArgumentNullException(nameof(settingsController));
			if (characterController == null) throw new ArgumentNullException(nameof(characterController));
			if (updateManager == null) throw new ArgumentNullException(nameof(updateManager));
			if (commonTaskFactory == null) throw new ArgumentNullException(nameof(commonTaskFactory));
			if (notebookController == null) throw new ArgumentNullException(nameof(notebookController));
			if (sceneViewController == null) throw new ArgumentNullException(nameof(sceneViewController));
			if (cameraController == null) throw new ArgumentNullException(nameof(cameraController));

			_locationController = locationController;
			_investigationController = investigationController;
			_prizeController = prizeController;
			_gameService = gameService;
			_embeddedScript = embeddedScript;
			_resourceController = resourceController;
			_inputController = inputController;
			_sceneSaveController = sceneSaveController;
			_uiController = uiController;
			_updateManager = updateManager;
			_commonTaskFactory = commonTaskFactory;
			_playerController = playerController;
			_productStorageController = productStorageController;
			_chapterController = chapterController;
			_settingsController = settingsController;
			_characterController = characterController;
			_timeManager = timeManager;
			_notebookController = notebookController;
			_sceneViewController = sceneViewController;
			_cameraController = cameraController;
		}

		/// <summary>
		/// Takes no investigation, because RunInvestigationTask reads the current one from the
		/// investigation controller when it executes.
		/// </summary>
		public ITask<object> CreateRunInvestigation()
		{
			return new RunInvestigationTask(_investigationController);
		}

		public ITask<object> CreateStartInvestigation(IInvestigation investigation)
		{
			if (investigation == null) throw new ArgumentNullException(nameof(investigation));
			// The factory itself is one of the arguments, so the start task has access to the
			// other Create methods.
			return new StartInvestigationTask(_sceneSaveController, _settingsController, _characterController, this, _gameService, investigation);
		}

		public ITask<object> CreatePlayInvestigationStart(IInvestigation investigation)
		{
			// The start cut scene uses a fixed function name with no mission or action index and
			// no reference action, so startingAction is left null afterwards.
			var funcName = InvestigationESFuncNameGenerator.GetStartInvestigation();

			return CreatePlayCutScene(investigation, funcName);
		}

		/// <summary>
		/// The checks run in the order mission, action, investigation, so when several arguments
		/// are null the exception names the mission.
		/// </summary>
		public ITask<IMissionAction> CreateSimpleAction([NotNull] IInvestigation investigation, [NotNull] IMission mission, [NotNull] IMissionAction action)
		{
			if (mission == null) throw new ArgumentNullException(nameof(mission));
			if (action == null) throw new ArgumentNullException(nameof(action));
			if (investigation == null) throw new ArgumentNullException(nameof(investigation));

			return new StartSimpleActionTask(_inputController, _sceneSaveController, _playerController, this,
			                                 _gameService, investigation, mission, action);
		}

		public ITask<IMissionAction> CreateStartActionWithTimer(IInvestigation investigation, IMission mission, IMissionAction action)
		{
			return new StartActionWithTimerTask(_inputController, _sceneSaveController, _playerController, this,
			                                    _gameService, investigation, mission, action);
		}

		public ITask<object> CreateActionWithTimerStartTimer(IMission mission, IMissionAction action)
		{
			if (mission == null) throw new ArgumentNullException(nameof(mission));
			if (action == null) throw new ArgumentNullException(nameof(action));

			// Resolve supplies the task's own dependencies, and Setup then gives it the mission
			// and action, which the container cannot know.
			var task = Resolve<ActionWithTimerStartTimerTask>();
			task.Setup(mission, action);

			return task;
		}

		public ITask<IMissionAction> CreateActionWithTimerTimeUp(IInvestigation investigation, IMission mission, IMissionAction action)
		{
			// Twelve arguments; the character controller here comes from a Resolve call, while
			// CreateStartInvestigation passes the stored _characterController.
			return new ActionWithTimerTimeUpTask(
				_inputController,
				_sceneSaveController,
				_productStorageController,
				_notebookController,
				_sceneViewController,
				_cameraController,
				Resolve<ICharacterController>(),
				_timeManager,
				this,
				investigation,
				mission,
				action);
		}

		public ITask<IMissionAction> CreateActionWithTimerComplete(IInvestigation investigation, IMission mission, IMissionAction action)
		{
			// Receives the common task factory as well as this one, so the complete task can build
			// tasks from both.
			return new ActionWithTimerCompleteTask(_inputController, _sceneSaveController,
				_commonTaskFactory, this,
				investigation, mission, action);
		}

		public ITask<IMissionAction> CreateNextChapterActionTask(IInvestigation investigation, IMission mission, IMissionAction action)
		{
			if (mission == null) throw new ArgumentNullException(nameof(mission));
			if (action == null) throw new ArgumentNullException(nameof(action));
			if (investigation == null) throw new ArgumentNullException(nameof(investigation));

			// This is the only action task given the chapter controller, alongside the player
			// controller and game service.
			return new StartNextChapterActionTask(_inputController, _sceneSaveController, _playerController, _chapterController,
			                                      this, _gameService, investigation, mission, action);
		}

		public ITask<IMissionAction> CreateCompleteAction(IInvestigation investigation, IMission mission, IMissionAction action)
		{
			return new CompleteActionTask(_inputController, _sceneSaveController,
				this, _gameService,
				investigation, mission, action);
		}

		/// <summary>
		/// Only location is required here; setupTask is optional and defaults to null.
		/// </summary>
		public ITask<object> CreateChangeLocationInInvestigation(IChapter chapter, IInvestigation investigation, ILocation location, ITask<object> setupTask = null)
		{
			if (location == null) throw new ArgumentNullException(nameof(location));
			// The location, investigation and UI controllers and the update manager travel with
			// the target location into the task.
			return new ChangeLocationInInvestigationTask(_locationController, _investigationController, _uiController, _updateManager, chapter, investigation, location, setupTask);
		}

		public ITask<object> CreateInvestigationCompleted(IInvestigation investigation)
		{
			if (investigation == null) throw new ArgumentNullException(nameof(investigation));
			// The finished investigation is handed over together with the prize controller and the
			// game service.
			return new InvestigationCompletedTask(_prizeController, _gameService, investigation);
		}

		public ITask<object> CreateActionCompleted(IMissionAction action)
		{
			if (action == null) throw new ArgumentNullException(nameof(action));
			return new ActionCompletedTask(action);
		}

		public ITask<IEmbeddedScriptRunner> CreateInvestigationScriptsLoad(ushort season, ushort chapterNum)
		{
			// Season and chapter number reach the load task exactly as given, with no range check
			// here.
			return new InvestigationScriptsLoadTask(_embeddedScript, _resourceController, season, chapterNum);
		}

		public ITask<object> CreateSimpleActionApply(IInvestigation investigation, IMission mission, IMissionAction action)
		{
			// The name depends on the mission number and the action's index within that mission.
			// For a mission with num 2 and an action at index 0, the generator receives (2, 0).
			// The three timer variants below use the same pair.
			var funcName = InvestigationESFuncNameGenerator.GetApplySimpleAction(mission.num, mission.GetActionIndex(action));

			return CreateActionApply(investigation, mission, action, funcName);
		}

		public ITask<object> CreateActionWithTimerStartApply(IInvestigation investigation, IMission mission, IMissionAction action)
		{
			var funcName = InvestigationESFuncNameGenerator.GetApplyActionWithTimerStart(mission.num, mission.GetActionIndex(action));

			return CreateActionApply(investigation, mission, action, funcName);
		}

		public ITask<object> CreateActionWithTimerTimeUpApply(IInvestigation investigation, IMission mission, IMissionAction action)
		{
			var funcName = InvestigationESFuncNameGenerator.GetApplyActionWithTimerTimeUp(mission.num, mission.GetActionIndex(action));

			return CreateActionApply(investigation, mission, action, funcName);
		}

		public ITask<object> CreateActionWithTimerCompletedApply(IInvestigation investigation, IMission mission, IMissionAction action)
		{
			var funcName = InvestigationESFuncNameGenerator.GetApplyActionWithTimerCompleted(mission.num, mission.GetActionIndex(action));

			return CreateActionApply(investigation, mission, action, funcName);
		}

		public ITask<object> CreateActionBeforeChangeChapterApply(IInvestigation investigation, IMission mission, IMissionAction missionAction)
		{
			// Unlike the other apply methods, this name ignores mission and action, but the action
			// is still passed on as the reference action for the script.
			var funcName = InvestigationESFuncNameGenerator.GetApplyActionBeforeNextChapter();

			return CreateActionApply(investigation, mission, missionAction, funcName);
		}

		public ITask<object> CreateShowActionWithTimerCompleteWindow(IMission mission, IChapter chapter, IUIActionTimerCompleteWindow window)
		{
			// Resolved tasks take their per-call data through Setup: here, the window to show plus
			// the mission and chapter.
			var task = Resolve<ShowActionWithTimerCompleteWindowTask>();
			task.Setup(window, mission, chapter);

			return task;
		}

		public ITask<object> CreateShowNotEnoughStarsWindow(IUINotEnoughStarsWindow window)
		{
			var task = Resolve<ShowNotEnoughStarsWindowTask>();
			task.Setup(window);

			return task;
		}

		public ITask<object> CreateSpeedUpActionTimerProductCheckout(ISpeedUpActionTimerProduct product, string transactionUid)
		{
			// The product and transaction uid reach the checkout task only through Setup.
			var task = Resolve<SpeedUpActionProductCheckoutTask>();
			task.Setup(product, transactionUid);

			return task;
		}

		public ITask<object> CreateInvestigationRestore(IInvestigation investigation)
		{
			if (investigation == null) throw new ArgumentNullException(nameof(investigation));
			// The investigation is checked before resolving because the task receives it only
			// later, through Setup.
			var task = Resolve<InvestigationRestoreTask>();
			task.Setup(investigation);

			return task;
		}

		public ITask<object> CreateAddActionWithTimerMarkersOnLocation()
		{
			// Needs no per-call data, so the resolved task is returned without a Setup call.
			return Resolve<AddActionWithTimerMarkersOnLocationTask>();
		}

		public ITask<object> CreateSetLocationScreenElementsVisibility(bool? isTopVisible, bool? isBottomVisible)
		{
			// Either flag may be null; both are stored as given and forwarded to the investigation
			// controller when the task runs.
			var task = Resolve<SetLocationScreenElementsVisibilityTask>();
			task.Setup(isTopVisible, isBottomVisible);

			return task;
		}

		#region Impl

		/// <summary>
		/// Releases all twenty stored controllers and services.
		/// </summary>
		protected override void DoManagedDispose()
		{
			_locationController = null;
			_investigationController = null;
			_sceneSaveController = null;
			_prizeController = null;
			_playerController = null;
			_embeddedScript = null;
			_resourceController = null;
			_inputController = null;
			_uiController = null;
			_updateManager = null;
			_commonTaskFactory = null;
			_gameService = null;
			_productStorageController = null;
			_chapterController = null;
			_settingsController = null;
			_characterController = null;
			_timeManager = null;
			_notebookController = null;
			_sceneViewController = null;
			_cameraController = null;
		}

		/// <summary>
		/// Calls the named script function on the investigation's script runner and wraps the task
		/// it returns in a PlayCutSceneTask. refAction is exposed to the script through
		/// investigation.startingAction while Call runs, and it is cleared once Call returns. A
		/// MoonSharp ScriptRuntimeException, which the message ties to a missing function, is
		/// rethrown as an ArgumentException with the original kept as the inner exception.
		/// </summary>
		private ITask<object> CreatePlayCutScene([NotNull] IInvestigation investigation, string functionName,
			IMissionAction refAction = null)
		{
			if (investigation == null) throw new ArgumentNullException(nameof(investigation));
			// The script runner must already be set on the investigation, since the function is
			// called on it.
			if (investigation.scriptRunner == null) throw new ArgumentException("Script runner must be not null.", nameof(investigation));
			// A null refAction leaves any existing startingAction in place during the call.
			if (refAction != null)
			{
				investigation.startingAction = refAction;
			}

			ITask<object> task;
			try
			{
				task = investigation.scriptRunner.Call(functionName);
			}
			catch (MoonSharp.Interpreter.ScriptRuntimeException exc)
			{
				throw new ArgumentException($"Script execution failed. Function \"{functionName}\" is likely missing. Exception: {exc.Message}", nameof(investigation), exc);
			}
			// Reset after every successful Call, even when refAction was null.
			investigation.startingAction = null;

			// The script's task is not run here; PlayCutSceneTask runs it as a child task when it
			// is itself executed.
			var p = Resolve<PlayCutSceneTask>();
			p.Setup(task, functionName);

			return p;
		}

		/// <summary>
		/// Shared by the five apply methods. It checks mission and action, then plays funcName with
		/// the action as reference, and CreatePlayCutScene checks the investigation.
		/// </summary>
		private ITask<object> CreateActionApply([NotNull] IInvestigation investigation, [NotNull] IMission mission, [NotNull] IMissionAction action, [NotNull] string funcName)
		{
			if (mission == null) throw new ArgumentNullException(nameof(mission));
			if (action == null) throw new ArgumentNullException(nameof(action));

			return CreatePlayCutScene(investigation, funcName, action);
		}

		#endregion Impl
	}
}
