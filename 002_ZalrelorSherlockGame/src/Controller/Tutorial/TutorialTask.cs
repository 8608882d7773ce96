/*
 * Runs a tutorial as an ordered list of steps taken from TutorialData, which SetupComplete(data)
 * must supply before execution. A step starts only once its requirements pass. Until then the task
 * disables input, unless the previous step keeps it on, and polls every update. A started step
 * builds its model, runs a show-window child task, and optionally listens for a completion trigger
 * that skips that window; when the child task finishes, the next step begins. After the last step,
 * input is disabled while the game service saves completion, and the service result decides
 * success or failure.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Model.Player.Tutorial;
using Zalrelor.Sherlock.Game.Model.Tutorial;
using Zalrelor.Sherlock.Game.Model.Tutorial.Requirements;
using Zalrelor.Sherlock.Game.Service;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.Sherlock.Game.View.UI;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.Sherlock.Game.View.UI.Window.Tutorial;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Extension;
using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.Tutorial
{
    public class TutorialTask : TutorialTaskBase, ITutorialTask, IUpdatable
    {
        private ITutorialController _tutorialController;
        private IGameController _gameController;
        private IInputController _inputController;
        private IUpdateManager _updateManager;
        private ITutorialModelFactory _modelFactory;
        private IGameService _gameService;
        private IShowTutorialWindowTask _showTutorialWindowTask;

        /// <summary>
        /// Index into _data.steps; DoExecute sets it to -1, so the first NextStep moves it to 0.
        /// </summary>
        private int _currentStep;
        private int _stepsCount;

        /// <summary>
        /// Null before setup and after dispose.
        /// </summary>
        public string tutorialId => _data?.tutorialId;

        private TutorialData _data;

        public TutorialTask(
            [NotNull] ITutorialController tutorialController,
            [NotNull] IGameController gameController,
            [NotNull] IInputController inputController,
            [NotNull] IUpdateManager updateManager,
            [NotNull] ITutorialModelFactory modelFactory,
            [NotNull] IGameService gameService)
        {
            _tutorialController = tutorialController ?? throw new ArgumentNullException(nameof(tutorialController));
            _gameController = gameController ?? throw new ArgumentNullException(nameof(gameController));
            _inputController = inputController ?? throw new ArgumentNullException(nameof(inputController));
            _updateManager = updateManager ?? throw new ArgumentNullException(nameof(updateManager));
            _modelFactory = modelFactory ?? throw new ArgumentNullException(nameof(modelFactory));
            _gameService = gameService ?? throw new ArgumentNullException(nameof(gameService));
        }

        protected TutorialStepData currentStepData => _data.steps[_currentStep];

        /// <summary>
        /// The null-conditional covers only a null steps array.
        /// </summary>
        [CanBeNull]
        protected TutorialStepData previousStepData => _data.steps?.ElementAt(_currentStep - 1);

        /// <summary>
        /// Called only while waiting for a step's requirements. Once the step starts, input comes
        /// back on and polling stops.
        /// </summary>
        public void Update()
        {
            if (StartCurrentStep())
            {
                EnableInput("Next step started");
                CancelUpdate(nameof(Update));
            }
        }

        /// <summary>
        /// Subclasses call this with their data; the base SetupComplete runs only after _data is
        /// set.
        /// </summary>
        protected void SetupComplete([NotNull] TutorialData data)
        {
            _data = data ?? throw new ArgumentNullException(nameof(data));
            SetupComplete();
        }

        #region TutorialTaskBase

        /// <summary>
        /// Example: with 3 steps, NextStep walks indices 0, 1, 2, and the next call after index 2
        /// requests completion. With 0 steps, -1 already equals _stepsCount - 1, so completion is
        /// requested at once.
        /// </summary>
        protected override void DoExecute()
        {
            Trace($"Start tutorial: {_data}");
            _currentStep = -1;
            _stepsCount = _data.steps.Length;
            _gameController.OnTutorialStarted();

            NextStep();
        }

        protected override void DoInterrupt()
        {
        }

        /// <summary>
        /// Input may still be off from the "Wait for service" phase, so it is re-enabled before the
        /// base completion.
        /// </summary>
        protected override void OnComplete()
        {
            EnableInput("Tutorial completed");
            _gameController.OnTutorialCompleted();

            base.OnComplete();
        }

        protected override void DoManagedDispose()
        {
            _inputController = null;
            _tutorialController = null;
            _gameController = null;
            _updateManager = null;
            _modelFactory = null;
            _gameService = null;
            _data = null;
        }

        #endregion

        /// <summary>
        /// Checks the end of the list before incrementing, so the service call happens one call
        /// after the last step finishes.
        /// </summary>
        private void NextStep()
        {
            if (_currentStep == _stepsCount - 1)
            {
                Trace($"Tutorial <{_data.tutorialId}> complete");
                DisableInput("Wait for service");
                _gameService.CompleteTutorial(_data.tutorialId, OnCompleteTutorial);
                return;
            }

            _currentStep++;

            if (!StartCurrentStep())
            {
                // StartStep returns false both when requirements are unmet and when model creation
                // failed the task; the working-phase check keeps a failed task from waiting.
                if (isWorkingPhase)
                {
                    Trace($"Waiting for requirements: {currentStepData.requirements.GetStringRepresentation()}");

                    // Input stays enabled only when the previous step sets
                    // isInputEnabledUntilNextStep.
                    if (!(previousStepData?.isInputEnabledUntilNextStep ?? false))
                        DisableInput("Waiting for next step");

                    RegisterForUpdate(_updateManager, "NextStep");
                }
            }
        }

        private bool StartCurrentStep()
        {
            return StartStep(currentStepData);
        }

        /// <summary>
        /// Null requirements count as satisfied. Returns true only when the step actually started.
        /// </summary>
        private bool StartStep(TutorialStepData data)
        {
            var c = _tutorialController;

            if (data.requirements == null || c.CheckRequirements(data.requirements))
            {
                Trace($"Start step: {data}");
                ITutorialStep stepData;
                try
                {
                    stepData = _modelFactory.CreateStep(data);
                }
                catch (Exception ex)
                {
                    FailWithException(TutorialErrorCode.domain, TutorialErrorCode.CANT_SETUP_TUTORIAL,
                        "Exception during creating step model.",
                        Lang.tutorialErrorCantSetupTutorial,
                        ex);
                    return false;
                }

                _gameController.OnTutorialStepStarted();

                var task = c.CreateShowTutorialWindowTask(stepData);
                // Kept so OnCompleteTrigger can skip the window that is currently shown.
                _showTutorialWindowTask = task;
                ExecuteChildTask(task, OnStepComplete);

                if (stepData.completeTrigger != null)
                {
                    AddTrigger(stepData.completeTrigger, OnCompleteTrigger);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Unregisters before skipping, so a repeated trigger does not skip twice. A trigger
        /// arriving after the task left its working phase is ignored.
        /// </summary>
        private void OnCompleteTrigger(ITrigger trigger)
        {
            if (!isWorkingPhase)
                return;

            RemoveTrigger(trigger, OnCompleteTrigger);
            if (_showTutorialWindowTask == null)
            {
                ULog.Error($"{nameof(OnCompleteTrigger)} - show tutorial window task is null");
                return;
            }

            _showTutorialWindowTask.Skip();
        }

        /// <summary>
        /// The window reference and completion triggers are cleared before advancing, so a stale
        /// trigger cannot skip the next step's window. A window error fails the whole tutorial.
        /// </summary>
        private void OnStepComplete(ITaskResult<ITask<object>, object> res)
        {
            if (!isWorkingPhase)
                return;

            _gameController.OnTutorialStepCompleted();
            _showTutorialWindowTask = null;
            RemoveTriggers(OnCompleteTrigger);

            if (res.error == null)
            {
                Trace("Next step");
                NextStep();
            }
            else
            {
                FailWith(TutorialErrorCode.domain, TutorialErrorCode.TUTORIAL_WINDOW_SHOW_FAILED,
                    "Step failed due to show tutorial window error",
                    Lang.tutorialErrorTutorialWindowShowFailed,
                    res.error);
            }
        }

        /// <summary>
        /// The controller receives the saved result before the task succeeds.
        /// </summary>
        private void OnCompleteTutorial(IResult<ITutorialComplete> res)
        {
            if (res.error == null)
            {
                Trace($"Tutorial <{tutorialId}> complete saved");
                _tutorialController.TutorialDidComplete(res.data);
                Succeed();
            }
            else
            {
                FailWith(TutorialErrorCode.domain, TutorialErrorCode.SERVICE_REQUEST_FAILED,
                    $"Save tutorial <{tutorialId}> complete failed.",
                    Lang.serviceRequestFailedError,
                    res.error);
            }
        }

        /// <summary>
        /// The task passes itself as the owner of the enable and disable requests.
        /// </summary>
        private void EnableInput(string reason)
        {
            var inputController = _inputController;
            inputController.EnableInteraction(this);
            inputController.EnableEventInputInteraction(this, reason);
        }

        private void DisableInput(string reason)
        {
            var inputController = _inputController;
            inputController.DisableInteraction(this);
            inputController.DisableEventInputInteraction(this, reason);
        }
    }
}
