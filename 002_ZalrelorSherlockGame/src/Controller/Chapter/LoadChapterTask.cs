/*
 * Loads a chapter and rebuilds the investigation state around it. After Setup, DoExecute runs a
 * prepare task that yields an embedded script runner; CreateModels reads chapter and investigation
 * data from that runner and builds the models, then chapter resources are loaded.
 * InitInvestigation hands the models to the chapter, character, location and investigation
 * controllers and applies any saved investigation data. For a started investigation, recorded
 * script calls are replayed against a location API to find the player character and current
 * location, those are switched in one sequence, and the scene is restored either by script or from
 * saved scene data. Each step runs as a child task whose callback starts the next, and a failing
 * step ends the task with its own ChapterErrorCode.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.SceneSave.Restore;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.SceneSave;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Controller.Investigation;
using Zalrelor.Sherlock.Game.Controller.EmbeddedScript;
using Zalrelor.Sherlock.Game.Controller.Character;
using Zalrelor.Sherlock.Game.Controller.Location;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;

namespace Zalrelor.Sherlock.Game.Controller.Chapter
{
	public class LoadChapterTask
		: ProgressTaskBase<IChapter>, IEmbeddedScriptApiFactory
	{
		#region dependency

		private IChapterContoller _chapterController;
		private IInvestigationController _investigationController;
		private ICharacterController _characterController;
		private ILocationController _locationController;
		private ISceneSaveController _sceneSaveController;
		private IResourceController _resourceController;

		private IChapterFactory _chapterFactory;
		private IInvestigationFactory _investigationFactory;
		private ISceneSaveFactory _sceneSaveFactory;
		private ICommonTaskFactory _commonTaskFactory;
		private IChapterTaskFactory _chapterTaskFactory;

		#endregion

		/// <summary>
		/// Location API that the replayed restore calls write into; CreateApi hands out this same
		/// object.
		/// </summary>
		private IEmbeddedScriptPrepareLocationApi _api;

		private SeasonChapter _seasonChapter;
		/// <summary>
		/// Optional saved game; when null the investigation keeps the state built from script data
		/// and RestoreBySave has nothing to restore.
		/// </summary>
		[CanBeNull]
		private ISavedGameData _saveGameData;
		/// <summary>
		/// Chooses the final restore step in OnChangeLocation: true restores the scene by script,
		/// false from the saved scene data.
		/// </summary>
		private bool _restoreByScript;

		/// <summary>
		/// Kept between CreateModels and the resource-load callback, which needs both models but
		/// only receives the task result.
		/// </summary>
		private IChapter _chapter;
		private IInvestigation _investigation;

		public LoadChapterTask(
			[NotNull] IChapterContoller chapterController,
			[NotNull] IInvestigationController investigationController,
			[NotNull] ICharacterController characterController,
			[NotNull] ILocationController locationController,
			[NotNull] ISceneSaveController sceneSaveController,
			[NotNull] IResourceController resourceController,
			[NotNull] IChapterFactory chapterFactory,
			[NotNull] IInvestigationFactory investigationFactory,
			[NotNull] ISceneSaveFactory sceneSaveFactory,
			[NotNull] ICommonTaskFactory commonTaskFactory,
			[NotNull] IChapterTaskFactory chapterTaskFactory)
		{
			_chapterController = chapterController ?? throw new ArgumentNullException(nameof(chapterController));
			_investigationController = investigationController ?? throw new ArgumentNullException(nameof(investigationController));
			_characterController = characterController ?? throw new ArgumentNullException(nameof(characterController));
			_locationController = locationController ?? throw new ArgumentNullException(nameof(locationController));
			_sceneSaveController = sceneSaveController ?? throw new ArgumentNullException(nameof(sceneSaveController));
			_resourceController = resourceController ?? throw new ArgumentNullException(nameof(resourceController));
			_chapterFactory = chapterFactory ?? throw new ArgumentNullException(nameof(chapterFactory));
			_investigationFactory = investigationFactory ?? throw new ArgumentNullException(nameof(investigationFactory));
			_sceneSaveFactory = sceneSaveFactory ?? throw new ArgumentNullException(nameof(sceneSaveFactory));
			_commonTaskFactory = commonTaskFactory ?? throw new ArgumentNullException(nameof(commonTaskFactory));
			_chapterTaskFactory = chapterTaskFactory ?? throw new ArgumentNullException(nameof(chapterTaskFactory));
		}

		protected override string errorDomain
		{
			get { return ChapterErrorCode.domain; }
		}

		protected override LogSection defaultLogSection
		{
			get { return LogSection.Chapter; }
		}

		/// <summary>
		/// Must be called before execution, or DoExecute fails through CheckIsSetupCompletedOrFail.
		/// The defaults give a load with no saved game and a script-based scene restore.
		/// </summary>
		public void Setup(
			SeasonChapter seasonChapter,
			ISavedGameData saveGameData = null,
			bool restoreByScript = true)
		{
			_seasonChapter = seasonChapter;
			_saveGameData = saveGameData;
			_restoreByScript = restoreByScript;
			SetupComplete();
		}

		/// <summary>
		/// Ignores the sequence and returns the same location API each time; it is null until
		/// OnCollectCallsComplete assigns it.
		/// </summary>
		public IEmbeddedScriptApi CreateApi(ITaskSequence<object> sequence)
		{
			return _api;
		}

		protected override void DoExecute()
		{
			if (CheckIsSetupCompletedOrFail())
			{
				var prepareTask = _chapterTaskFactory.CreatePrepareLoadChapterTask(_seasonChapter);
				ExecuteChildTask(prepareTask, OnPrepareLoadChapter);
			}
		}

		protected override void OnComplete()
		{
			if (result.error == null)
			{
				Trace("Chapter loaded");
			}

			base.OnComplete();
		}

		protected override void DoInterrupt()
		{
		}

		protected override void DoManagedDispose()
		{
			_chapterController = null;
			_investigationController = null;
			_characterController = null;
			_locationController = null;
			_sceneSaveController = null;
			_chapterFactory = null;
			_chapterTaskFactory = null;
			_investigationFactory = null;
			_sceneSaveFactory = null;
			_commonTaskFactory = null;
			_resourceController = null;

			_seasonChapter = default(SeasonChapter);
			_saveGameData = null;

			_chapter = null;
			_investigation = null;
		}

		/// <summary>
		/// The progress of this task follows the resource load, which is started only while the
		/// task is still in its working phase.
		/// </summary>
		private void LoadChapterResources([NotNull] IChapter chapter)
		{
			if (isWorkingPhase)
			{
				var loadResTask = _resourceController.CreateLoadChapterResource(chapter);
				this.ProgressByTask(loadResTask);
				ExecuteChildTask(loadResTask, OnLoadChapterResources);
			}
		}

		private void OnLoadChapterResources(ITaskResult<ITask<object>, object> taskResult)
		{
			if (isWorkingPhase)
			{
				if (taskResult.error == null)
				{
					InitInvestigation(_chapter, _investigation);
				}
				else
				{
					FailWith(ChapterErrorCode.CANT_LOAD_RESOURCES, "Can't load resources for chapter",
						Lang.chapterErrorCantLoadResourcesMsg, taskResult.error);
				}
			}
		}

		private void OnPrepareLoadChapter(ITaskResult<ITask<IEmbeddedScriptRunner>, IEmbeddedScriptRunner> taskResult)
		{
			if (isWorkingPhase)
			{
				if (taskResult.error == null)
				{
					var runner = taskResult.data;
					CreateModels(runner);
				}
				else
				{
					FailWith(ChapterErrorCode.PREPARE_LOAD_FAILED, "Prepare load failed", Lang.chapterErrorPrepareLoadFailed, taskResult.error);
				}
			}
		}

		/// <summary>
		/// Each read and build step returns right after FailWithException, so a later step never
		/// runs on missing data. Only ArgumentException from the factories becomes an invalid-data
		/// failure; other exception types thrown there are not caught here.
		/// </summary>
		private void CreateModels(IEmbeddedScriptRunner runner)
		{
			ChapterData chapterData;
			try
			{
				chapterData = runner.GetChapterData();
			}
			catch (Exception ex)
			{
				FailWithException(ChapterErrorCode.GET_CHAPTER_DATA_FROM_ES,
					"Exception while getting chapter data from ES.",
					Lang.chapterErrorGetChapterDataFromEsMsg,
					ex);
				return;
			}

			IChapter chapter;
			try
			{
				chapter = _chapterFactory.CreateChapter(chapterData);
				Trace(LogSection.ChapterExt, "Chapter created: " + chapter);
			}
			catch (ArgumentException ex)
			{
				FailWithException(ChapterErrorCode.INVALID_CHAPTER_DATA,
					"Exception while creating chapter model by data from ES.",
					Lang.chapterErrorInvalidChapterDataMsg,
					ex);
				return;
			}
			
			// The chapter becomes predefinedResult as soon as it exists; the later Succeed() calls
			// in this task pass no value themselves.
			predefinedResult = chapter;
			
			InvestigationData investigationData;
			try
			{
				investigationData = runner.GetInvestigationData();
			}
			catch (Exception ex)
			{
				FailWithException(ChapterErrorCode.GET_INVESTIGATION_DATA_FROM_ES,
					"Exception while getting investigation data from ES.",
					Lang.chapterErrorGetInvestigationDataFromEsMsg,
					ex);
				return;
			}
			
			IInvestigation investigation;
			try
			{
				investigation = _investigationFactory.CreateInvestigation(chapter, investigationData);
				Trace(LogSection.ChapterExt, "Investigation created: " + investigation);
			}
			catch (ArgumentException ex)
			{
				FailWithException(ChapterErrorCode.INVALID_INVESTIGATION_DATA,
					"Exception while creating investigation model by data from ES.",
					Lang.chapterErrorInvalidInvestigationDataMsg,
					ex);
				return;
			}

			// The investigation keeps the runner that produced its data, and the fields are
			// assigned only after both models exist.
			investigation.scriptRunner = runner;
			_chapter = chapter;
			_investigation = investigation;
			LoadChapterResources(chapter);
		}

		/// <summary>
		/// The chapter, characters and locations are registered before the saved data is applied,
		/// so they stay registered even if the restore below fails.
		/// </summary>
		private void InitInvestigation([NotNull] IChapter chapter, [NotNull]  IInvestigation investigation)
		{
			_chapterController.currentChapter = chapter;
			_characterController.InitCharacters(chapter.characters);
			_locationController.InitLocations(chapter.locations);

			var saveGameData = _saveGameData;
			if (saveGameData != null)
			{
				try
				{
					Trace(LogSection.ChapterExt, "Restore investigation with data: " + saveGameData.investigation);
					// Saved investigation state overwrites the state that was built from script
					// data.
					investigation.Update(saveGameData.investigation);
					Trace(LogSection.ChapterExt, "Investigation after restore: " + investigation);
				}
				catch (Exception ex)
				{
					FailWithException(ChapterErrorCode.CANT_RESTORE_INVESTIGATION,
						"Exception due investigation.Update.",
						Lang.chapterErrorCantRestoreInvestigationMsg,
						ex);
					return;
				}
			}

			// Set after the restore, so the controller only receives the investigation once it
			// holds the saved state.
			_investigationController.investigation = investigation;

			// An investigation not started yet has no location or scene to rebuild, so the task
			// finishes here.
			if (investigation.state == InvestigationState.NotStarted)
			{
				Trace("Investigation not started");
				Succeed();
				return;
			}

			// For a started investigation, collects the script and the list of calls that bring it
			// back to its current progress.
			var collectTask = _sceneSaveController.CreateCollectScriptCallsByInvestigationProceed(investigation);
			ExecuteChildTask(collectTask, OnCollectCallsComplete);
		}

		private void OnCollectCallsComplete(ITaskResult<ITask<InvestigationScriptRestoreCallsData>, InvestigationScriptRestoreCallsData> r)
		{
			if (!isWorkingPhase)
			{
				return;
			}

			if (r.error == null)
			{
				// Reads the investigation back from the controller rather than the field, and
				// fails if the controller no longer holds one.
				var investigation = _investigationController.investigation;
				if (investigation != null)
				{
					var script = r.data.script;
					var calls = r.data.calls;

					// The API must exist before CreateRunner, because the runner gets this task as
					// its API factory and CreateApi returns _api.
					_api = _sceneSaveFactory.CreateEmbeddedScriptChangeLocationApi();
					var runner = _sceneSaveFactory.CreateRunner(this, script);
					// Calls are replayed in list order; the first ScriptRuntimeException stops the
					// replay and fails the task, while other exception types are not caught here.
					for (int i = 0, cnt = calls.Count; i < cnt; i++)
					{
						try
						{
							runner.Call(calls[i]);
						}
						catch (MoonSharp.Interpreter.ScriptRuntimeException ex)
						{
							FailWith(8, "Script execution failed. Function \"" + calls[i] + "\" is likely missing. Exception: " + ex.Message,
								Lang.investigationErrorRestoreFailedMsg);
							return;
						}
					}

					// The replayed calls must have set a current location; a missing player
					// character is allowed and falls back to the "Sherlock" uid.
					if (_api.currentLocation == null)
					{
						FailWith(ChapterErrorCode.CURRENT_LOCATION_IS_NOT_DEFINED, "current location is null",
							Lang.chapterErrorCurrentLocationIsNotDefinedMsg);
						return;
					}

					var sequence = _commonTaskFactory.CreateSequence<object>();
					var playerCharacter = _api.playerCharacter;
					var changeCharacterTask = _characterController.CreateChangePlayerCharacter(playerCharacter != null ? playerCharacter.uid : "Sherlock");
					// The player character change runs first in the sequence, then the location
					// change, added only if ChangeLocation left the investigation with a current
					// location.
					sequence.Add(changeCharacterTask);
					investigation.ChangeLocation(_api.currentLocation);

					if (investigation.currentLocation != null)
					{
						var changeLocationTask = _locationController.CreateChangeLocation(investigation.currentLocation);
						sequence.Add(changeLocationTask);
					}

					ExecuteChildTask(sequence, OnChangeLocation);
				}
				else
				{
					FailWith(ChapterErrorCode.UNKNOWN, "Investigation not found!", Lang.chapterErrorCantChangeLocationMsg);
				}
			}
			else
			{
				FailWith(ChapterErrorCode.CANT_LOAD_INVESTIGATION_SCRIPT, "Can't load and generate calls api list.",
					Lang.chapterErrorCantLoadInvestigationScriptMsg,
					r.error);
			}
		}

		private void OnChangeLocation(ITaskResult<ITask<object>, object> res)
		{
			if (!isWorkingPhase)
			{
				return;
			}

			if (res.error == null)
			{
				// Both restore paths hand the rest of the work to a child task or end the load
				// with Succeed.
				if (_restoreByScript)
				{
					RestoreByScript();
				}
				else
				{
					RestoreBySave();
				}
			}
			else
			{
				FailWith(ChapterErrorCode.CANT_CHANGE_LOCATION, "Can't change location.", Lang.chapterErrorCantChangeLocationMsg, res.error);
			}
		}

		private void RestoreByScript()
		{
			Trace("Start restore location by script");
			var investigation = _investigationController.investigation;
			// A missing investigation is only logged, and the load still succeeds without
			// restoring the scene.
			if (investigation != null)
			{
				var restoreTask = _sceneSaveController.CreateRestoreSceneByScript(investigation);
				ExecuteChildTaskAndComplete(restoreTask, ChapterErrorCode.CANT_RESTORE_SCENE, "Restore scene by script failed", Lang.chapterErrorCantRestoreSceneMsg);
			}
			else
			{
				ULog.Error("Current investigation is null, restore canceled.");
				Succeed();
			}
		}

		private void RestoreBySave()
		{
			// Null save data and empty sceneSaveData both mean nothing to restore, and the load
			// succeeds; scene data without a current location uid only logs a warning and also
			// succeeds.
			var data = _saveGameData?.sceneSaveData;
			if (!string.IsNullOrEmpty(data))
			{
				var locUid = _investigationController.investigation?.currentLocation?.uid;
				if (!string.IsNullOrEmpty(locUid))
				{
					Trace("Start restore location by save");
					// Exceptions from creating or starting the restore task fail with
					// CANT_RESTORE_SCENE and put the location uid in the message.
					try
					{
						var restoreTask = _sceneSaveController.CreateRestoreScene(locUid, data);
						ExecuteChildTaskAndComplete(
							restoreTask, ChapterErrorCode.CANT_RESTORE_SCENE,
							"Restore scene failed", Lang.chapterErrorCantRestoreSceneMsg);
					}
					catch (Exception ex)
					{
						FailWithException(
							ChapterErrorCode.CANT_RESTORE_SCENE, $"Exception during create and start restore task for location <{locUid}>",
							Lang.chapterErrorCantRestoreSceneMsg, ex);
					}
				}
				else
				{
					ULog.Warn("Current location is null while scene save data is presented");
					Succeed();
				}
			}
			else
			{
				Trace("Scene data is empty, nothing to restore");
				Succeed();
			}
		}
	}
}
