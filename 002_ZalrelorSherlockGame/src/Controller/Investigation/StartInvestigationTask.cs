/*
 * Starts an investigation as a chain of asynchronous steps, each begun from the previous step's
 * callback. It switches the player character, then builds and runs the investigation's start task
 * from the factory. Next it reports the start to the game service, records the returned log entry,
 * sends a progression analytics event and saves the scene. A failed step ends the task through
 * FailWith with that step's own error code and localized message, wrapping the child's error where
 * there is one. Each callback first returns if the task is no longer in its working phase, so a
 * result that arrives after an interrupt or failure is ignored.
 */
using System;
using System.Collections;
using Zalrelor.Sherlock.Game.Controller.Character;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.SceneSave;
using Zalrelor.Sherlock.Game.Controller.Settings;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using MoonSharp.Interpreter;
using UnityEngine.SceneManagement;
using EndpointData = System.Collections.Generic.IDictionary<string, object>;
using Lang = Zalrelor.Sherlock.Game.Controller.Localization.Generated.Lang;

namespace Zalrelor.Sherlock.Game.Controller.Investigation
{
    public class StartInvestigationTask : InvestigationTask<object>
    {
        private ISceneSaveController _sceneSaveController;
        private ISettingsController _settingsController;
        private ICharacterController _characterController;
        private IInvestigationTaskFactory _taskFactory;
        private IGameService _gameService;
        private IInvestigation _investigation;

        public StartInvestigationTask([NotNull] ISceneSaveController sceneSaveController,
                                      [NotNull] ISettingsController settingsController,
                                      [NotNull] ICharacterController characterController,
                                      [NotNull] IInvestigationTaskFactory taskFactory,
                                      [NotNull] IGameService gameService,
                                      [NotNull] IInvestigation investigation)
        {
            if (sceneSaveController == null)
                throw new ArgumentNullException(nameof(sceneSaveController));
            if (settingsController == null)
                throw new ArgumentNullException(nameof(settingsController));
            if (characterController == null)
                throw new ArgumentNullException(nameof(characterController));
            if (taskFactory == null)
                throw new ArgumentNullException(nameof(taskFactory));
            if (gameService == null)
                throw new ArgumentNullException(nameof(gameService));
            if (investigation == null)
                throw new ArgumentNullException(nameof(investigation));

            _sceneSaveController = sceneSaveController;
            _settingsController = settingsController;
            _characterController = characterController;
            _taskFactory = taskFactory;
            _gameService = gameService;
            _investigation = investigation;
        }

        protected override void DoExecute()
        {
            // The character is switched to a fixed name before anything else, so the start task is
            // created only after that change succeeded.
            var asyncTask = _characterController.CreateChangePlayerCharacter("Sherlock");

            ExecuteChildTask(asyncTask, OnChangePlayerCharacter);
        }

        protected override void DoManagedDispose()
        {
            _sceneSaveController = null;
            _settingsController = null;
            _characterController = null;
            _taskFactory = null;
            _gameService = null;
            _investigation = null;
        }

        // Actions
        protected override void DoInterrupt() { }

        private void OnChangePlayerCharacter(ITaskResult<ITask<object>, object> res)
        {
            if (!isWorkingPhase)
                return;

            if (res.error == null)
            {
                ITask<object> asyncTask;

                try
                {
                    // Only an ArgumentException from the factory becomes a script error here. Any
                    // other exception escapes this callback.
                    asyncTask = _taskFactory.CreatePlayInvestigationStart(_investigation);
                }
                catch (ArgumentException)
                {
                    FailWith(InvestigationErrorCode.RUN_EMBEDDED_SCRIPT_ERROR, "Investigation script does not contain StartInvestigation method or runner is null.", Lang.investigationErrorRunEmbeddedScriptErrorMsg);

                    return;
                }

                // The state change and the null passed for shown key points happen only after the
                // start task was built. A factory failure therefore leaves both as they were.
                _investigation.state = InvestigationState.Starting;
                _settingsController.SetShowedKeyPoints(null);

                ExecuteChildTask(asyncTask, OnStartComplete);
            }
            else
            {
                // The character-change error is kept as parentError, so its cause stays attached
                // to this failure.
                FailWith(InvestigationErrorCode.CHANGE_PLAYER_CHARACTER, "Change player character failed.",
                         Lang.investigationErrorChangePlayerCharacterFailedMsg, parentError: res.error);
            }
        }

        private void OnStartComplete(ITaskResult<ITask<object>, object> res)
        {
            if (!isWorkingPhase)
                return;

            if (res.error == null)
            {
                // The service answers through OnInvestigationStarted, whose result carries the log
                // entry for the start.
                _gameService.InvestigationStarted(OnInvestigationStarted);
            }
            else
            {
                FailWith(InvestigationErrorCode.INVESTIGATION_START_FAILED, "Investigation start sequence failed.",
                         Lang.investigationErrorInvestigationStartFailedMsg, parentError: res.error);
            }
        }

        private void OnInvestigationStarted(IResult<IInvestigationLogEntry> res)
        {
            if (!isWorkingPhase)
                return;

            if (res.error == null)
            {
                // The entry is added and the analytics event sent before the save. Both have
                // therefore already happened if the save then fails.
                _investigation.AddLogEntry(res.data);

                var chapter = _investigation.chapter;

                SAnalytics.progression.InvestigationStartComplete(chapter.season, chapter.num);

                try
                {
                    // Only InvalidOperationException is caught here. On it the task fails with
                    // SAVE_SCENE_FAILED and never reaches Succeed.
                    _sceneSaveController.Save();
                }
                catch (InvalidOperationException ex)
                {
                    FailWithException(InvestigationErrorCode.SAVE_SCENE_FAILED, "Exception during scene save call",
                                      Lang.investigationErrorSaveSceneFailedMsg, ex);

                    return;
                }

                // Succeed is reached only after every step, including the save, has gone through.
                Succeed();
            }
            else
            {
                FailWith(InvestigationErrorCode.INVESTIGATION_STARTED_REQUEST_FAILED,
                         "InvestigationStarted Request failed.",
                         Lang.investigationErrorInvestigationStartedRequestFailedMsg,
                         parentError: res.error);
            }
        }
    }
}
