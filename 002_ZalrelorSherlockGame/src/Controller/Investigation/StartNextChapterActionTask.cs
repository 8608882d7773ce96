/*
 * Carries out a next-chapter mission action in three chained steps. It applies the action's
 * before-change-chapter task, moves to the next chapter, and then completes the action, each step
 * begun from the previous step's callback. Construction rejects any action whose type is not
 * NextChapter. When the task ends with an error after the action had started, the mission's action
 * cost is given back to the player as stars.
 */
using System;
using Lang = Zalrelor.Sherlock.Game.Controller.Localization.Generated.Lang;
using EndpointData = System.Collections.Generic.IDictionary<string, object>;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.Sherlock.Game.Controller.SceneSave;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.Chapter;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using MoonSharp.Interpreter;
using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using Zalrelor.Sherlock.Game.Model.Chapter;

namespace Zalrelor.Sherlock.Game.Controller.Investigation
{
    public class StartNextChapterActionTask : StartActionTask
    {
        private IChapterContoller _chapterController;

        public StartNextChapterActionTask([NotNull] IInputController inputController,
                                          [NotNull] ISceneSaveController sceneSaveController,
                                          [NotNull] IPlayerController playerController,
                                          [NotNull] IChapterContoller chapterController,
                                          [NotNull] IInvestigationTaskFactory factory,
                                          [NotNull] IGameService gameService,
                                          [NotNull] IInvestigation investigation,
                                          [NotNull] IMission mission,
                                          [NotNull] IMissionAction action)
            : base(inputController, sceneSaveController, playerController, factory, gameService, investigation, mission, action)
        {
            // The base constructor has already run with the shared arguments. Only the chapter
            // controller and the action type are checked here.
            if (chapterController == null)
                throw new ArgumentNullException(nameof(chapterController));

            // Example: an action of type Simple is refused with an ArgumentException naming the
            // action parameter, while StartSimpleActionTask accepts that type.
            if (action.type != MissionActionType.NextChapter)
                throw new ArgumentException("Must have type " + MissionActionType.NextChapter, nameof(action));

            _chapterController = chapterController;
        }

        protected override void DoExecute()
        {
            DoAction();
        }

        protected override void StartAction(IInvestigation investigation, IMission mission, IMissionAction action)
        {
            // StartCompleteProceed runs before the factory call, so it has already happened if
            // creating the apply task throws.
            action.StartCompleteProceed();

            ITask<object> asyncTask;

            try
            {
                // Errors from the embedded script interpreter get their own code, and any other
                // exception becomes UNKNOWN. In both cases the task fails without starting a child
                // task.
                asyncTask = _factory.CreateActionBeforeChangeChapterApply(investigation, mission, action);
            }
            catch (ScriptRuntimeException ex)
            {
                FailWith(InvestigationErrorCode.RUN_EMBEDDED_SCRIPT_ERROR,
                         GetErrorDesc($"ES runtime error: {ex}"),
                         Lang.startActionRunEmbeddedScriptErrorMessage);

                return;
            }
            catch (Exception ex)
            {
                FailWith(InvestigationErrorCode.UNKNOWN,
                         GetErrorDesc($"Unexpected exception: {ex}"),
                         Lang.startActionUnknownException);

                return;
            }

            ExecuteChildTask(asyncTask, OnActionApply);
        }

        protected override void OnComplete()
        {
            // The base completion runs first, and the refund check follows it. Example: with
            // actionCost 3 on a failed, started action, 3 stars are added back with the Refund
            // context. With actionCost 0 nothing is added.
            base.OnComplete();

            // Refunds only when the task failed and the action had started, so a failure before
            // StartAction charges nothing back, nor a failure of an action that cost nothing.
            if (result.error != null && _action.isStarted && _mission.actionCost > 0)
                _playerController.AddStars(_mission.actionCost, ItemAcquireContext.Refund);
        }

        // Actions
        protected override void DoInterrupt() { }
        protected override void DoManagedDispose()
        {
            _chapterController = null;
        }

        private void OnActionApply(ITaskResult<ITask<object>, object> res)
        {
            if (!isWorkingPhase)
                return;

            // Only a successful apply leads to the chapter change, whose result comes back typed
            // as IChapter.
            if (res.error == null)
                ExecuteChildTask(_chapterController.CreateNextChapter(), OnChangeChapter);
            else
                FailWith(InvestigationErrorCode.ACTION_APPLY_FAILED, GetErrorDesc("Action apply sequence failed"),
                         Lang.investigationErrorActionApplyFailedMsg, parentError: res.error);
        }

        private void OnChangeChapter(ITaskResult<ITask<IChapter>, IChapter> res)
        {
            // Like OnActionApply, this callback does nothing once the task is no longer working.
            if (!isWorkingPhase)
                return;

            if (res.error == null)
            {
                // The chapter is changed before the action is completed; if completing fails the
                // new chapter stays in place and the task fails with COMPLETE_ACTION_FAILED.
                ExecuteChildTaskAndComplete(_factory.CreateCompleteAction(_investigation, _mission, _action),
                                            InvestigationErrorCode.COMPLETE_ACTION_FAILED,
                                            GetErrorDesc("Complete action failed"),
                                            Lang.investigationErrorCompleteActionFailedMsg);
            }
            else
            {
                // After a failed chapter change the action is not completed, and the chapter
                // controller's error is kept as parentError.
                FailWith(InvestigationErrorCode.MISSION_ACTION_NEXT_CHAPTER_FAILED, GetErrorDesc("Change chapter failed"),
                         Lang.investigationErrorChangeChapterFailedMsg, parentError: res.error);
            }
        }
    }
}
