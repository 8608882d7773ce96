/*
 * Handles a WithTimer action whose time has run out. It marks the time-up as in progress, closes
 * the notebook window if it is open, and runs the action's time-up apply step, possibly in
 * parallel with a camera move to the action's timer marker. If the notebook had been open, the
 * camera then moves to the player character when that character is off screen. On completion, a
 * successful run marks the timer completed and logs an ActionTimerUp entry stamped with the time
 * manager's current time. Any speed-up product on the action is disposed whether the run succeeded
 * or failed. _windowWosActive carries the notebook state from DoExecute to the completion
 * callback.
 */
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Camera;
using Zalrelor.Sherlock.Game.Controller.Character;
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.Notebook;
using Zalrelor.Sherlock.Game.Controller.Product;
using Zalrelor.Sherlock.Game.Controller.SceneSave;
using Zalrelor.Sherlock.Game.View.UI.LocationTimerMarker;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System;
using Zalrelor.Sherlock.Game.Model.Character;

namespace Zalrelor.Sherlock.Game.Controller.Investigation
{
    /// <summary>
    /// Задача времени вышло для действия с таймером.
    /// </summary>
    public class ActionWithTimerTimeUpTask : MissionActionBaseTask
    {
        /// <summary>
        /// Speed factor used for both camera moves, the one toward the timer marker and the one
        /// toward the player character.
        /// </summary>
        private const float CAMERA_MOVE_SCREEN_MULTIPLY = 1.5f;
        /// <summary>
        /// Both ratios are passed to IsViewInScreenRect for the marker and for the player view; how
        /// they change the screen rectangle is up to the camera controller.
        /// </summary>
        private const float VIEW_IN_SCREEN_HORIZONTAL_RATIO = 1f / 6;
        private const float VIEW_IN_SCREEN_VERTICAL_RATIO = 0.2f;
        /// <summary>
        /// Failure code used when the apply step returns an error in the investigation domain. It
        /// is a local literal, not an InvestigationErrorCode member.
        /// </summary>
        private const int APPLY_ON_TIME_UP_FAILED_CODE = 11;

        private ITimeManager _timeManager;
        private IProductStorageController _productStorageController;
        private INotebookController _notebookController;
        private ISceneViewController _sceneViewController;
        private ICameraController _cameraController;
        private ICharacterController _characterController;

        /// <summary>
        /// Records whether the notebook window was open when execution began; both camera moves
        /// depend on it.
        /// </summary>
        private bool _windowWosActive;

        public ActionWithTimerTimeUpTask([NotNull]IInputController inputController, [NotNull]ISceneSaveController sceneSaveController,
            [NotNull]IProductStorageController productStorageController,
            [NotNull]INotebookController notebookController,
            [NotNull]ISceneViewController sceneViewController,
            [NotNull]ICameraController cameraController,
            [NotNull]ICharacterController characterController,
            [NotNull]ITimeManager timeManager,
            [NotNull]IInvestigationTaskFactory factory,
            [NotNull]IInvestigation investigation, [NotNull]IMission mission, [NotNull]IMissionAction action) : base(inputController, sceneSaveController, factory, investigation, mission, action)
        {
            if (action.type != MissionActionType.WithTimer)
                throw new ArgumentException("Must have type " + MissionActionType.WithTimer, "action");

            if (timeManager == null)
                throw new ArgumentNullException("timeManager");
            if (productStorageController == null)
                throw new ArgumentNullException("productStorageController");
            if (notebookController == null)
                throw new ArgumentNullException("notebookController");
            if (sceneViewController == null)
                throw new ArgumentNullException("sceneViewController");
            if (cameraController == null)
                throw new ArgumentNullException("cameraController");
            if (characterController == null)
                throw new ArgumentNullException("characterController");

            _timeManager = timeManager;
            _productStorageController = productStorageController;
            _notebookController = notebookController;
            _sceneViewController = sceneViewController;
            _cameraController = cameraController;
            _characterController = characterController;
        }

        protected override void DoExecute()
        {
            _action.StartTimeUpProceed();

            // The state is read before the window is closed; read afterwards, it would always be
            // false and both camera moves would be skipped.
            _windowWosActive = _notebookController.IsWindowOpened();
            _notebookController.CloseWindowIfOpened();
            
            var task = _factory.CreateActionWithTimerTimeUpApply(_investigation, _mission, _action); // Применяем действие.

            // The marker move joins the apply step through Parallelly, so the two run together and
            // one combined result reaches OnTimerTimeUpApplyComplete. When no marker needs a move,
            // the apply step runs alone.
            if (_windowWosActive)
            {
                var moveToTimeMarkerTask = CreateMoveToTimeMarker();
                if (moveToTimeMarkerTask != null)
                    task = task.Parallelly(moveToTimeMarkerTask);
            }

            ExecuteChildTask(task, OnTimerTimeUpApplyComplete);
        }

        protected override void OnComplete()
        {
            base.OnComplete();

            // OnComplete runs after both success and failure; result.error tells them apart, so
            // TimerCompleted and the log entry happen only on success.
            if (result.error == null)
            {
                _action.TimerCompleted();

                // Добавляем запись в лог.
                _investigation.AddLogEntry(new InvestigationLogEntryData()
                {
                    logEntryType = InvestigationLogEntryType.ActionTimerUp,
                    actionIndex = _mission.GetActionIndex(_action),
                    mission = _mission.num,
                    entryDate = _timeManager.currentTime
                });
            }

            // This step sits outside the error check, so the speed-up product is removed from
            // storage even when the time-up run failed.
            if (_action.speedUpProduct != null)
            {
                // Удаляем предмет из хранилища.
                _productStorageController.DisposeProduct(_action.speedUpProduct);
            }
        }

        protected override void DoInterrupt()
        {

        }

        protected override void DoManagedDispose()
        {
            _timeManager = null;
            _productStorageController = null;
            _notebookController = null;
            _sceneViewController = null;
            _cameraController = null;
            _cameraController = null;
            _characterController = null;
            _windowWosActive = false;
        }

        /// <summary>
        /// Returns a move toward the first marker that is bound to this exact action by reference
        /// and lies outside the screen rect. If the marker is already visible, no marker matches,
        /// or there is no scene view, it returns null and no move is added.
        /// </summary>
        private ITask<object> CreateMoveToTimeMarker()
        {
            var views = _sceneViewController?.view?.GetViews<IUILocationTimerMarker>();
            if (views != null)
            {
                for (int i = 0, maxi = views.Count; i < maxi; i++)
                {
                    var view = views[i];
                    if (ReferenceEquals(view.missionAction, _action) && !_cameraController.IsViewInScreenRect(view, VIEW_IN_SCREEN_HORIZONTAL_RATIO, VIEW_IN_SCREEN_VERTICAL_RATIO))
                    {
                        return _cameraController.CreateCameraMoveToViewBySpeed(view.name, CAMERA_MOVE_SCREEN_MULTIPLY);
                    }
                }
            }

            return null;
        }

        private void OnTimerTimeUpApplyComplete(ITaskResult<ITask<object>, object> res)
        {
            if (!isWorkingPhase) return;

            // On success, the player character decides the outcome. On error, the error's domain
            // picks the failure code.
            if (res.error == null)
            {
                // A missing player character fails the task even though the apply step succeeded,
                // so OnComplete then skips TimerCompleted and the log entry.
                var character = _characterController.characters?.playerCharacter;
                if (character != null)
                {
                    // If the notebook was open and the character is off screen, the task ends with
                    // the outcome of the camera move; otherwise it succeeds at once.
                    if (_windowWosActive && !CheckIfCharacterViewIsInScreenRect(character))
                    {
                        var moveCameraToPlayerTask = _cameraController.CreateCameraMoveToViewBySpeed(character.uid, CAMERA_MOVE_SCREEN_MULTIPLY);
                        ExecuteChildTaskAndComplete(moveCameraToPlayerTask,
                            InvestigationErrorCode.MOVE_CAMERA_TO_PLAYER_CHARACTER_FAILED,
                            "Can't move camera to player character",
                            Lang.investigationErrorActionApplyFailedMsg);
                        return;
                    }

                    Succeed();
                }
                else
                {
                    FailWith(
                        InvestigationErrorCode.PLAYER_CHARACTER_REQUIRED, 
                        "Can't obtain the name of the player character",
                        Lang.investigationErrorActionApplyFailedMsg
                    );
                }
            }
            else if (res.error.domain == InvestigationErrorCode.domain)
            {
                FailWith(
                    APPLY_ON_TIME_UP_FAILED_CODE, 
                    "Apply on action time up failed", 
                    Lang.investigationErrorActionApplyFailedMsg, 
                    res.error
                );
            }
            else
            {
                FailWith(
                    InvestigationErrorCode.MOVE_CAMERA_TO_TIMER_MARKER_FAILED,
                    "Can't move camera to timer marker", 
                    Lang.investigationErrorActionApplyFailedMsg, 
                    res.error
                );
            }
        }

        private bool CheckIfCharacterViewIsInScreenRect(ICharacter character)
        {
            // The view is looked up by the character's uid and its name must also equal that uid.
            // A missing or mismatched view counts as off screen, which triggers the move to the
            // player.
            var characterView = _sceneViewController?.view?.GetView<Zalrelor.Sherlock.Game.View.Character.IIsoCharacterView>(character.uid);

            return characterView != null && characterView.name == character.uid && _cameraController.IsViewInScreenRect(characterView, VIEW_IN_SCREEN_HORIZONTAL_RATIO, VIEW_IN_SCREEN_VERTICAL_RATIO);
        }
    }
}
