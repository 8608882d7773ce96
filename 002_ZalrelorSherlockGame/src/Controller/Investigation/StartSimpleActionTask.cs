/*
 * Carries out a Simple mission action in two steps. It applies the action through a task from the
 * factory and, if that succeeds, runs the complete-action task, whose failure is reported as
 * COMPLETE_ACTION_FAILED. Construction rejects an action of any other type. Unlike the
 * next-chapter task, no chapter change sits between the two steps.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Input;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.SceneSave;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.UnityCoreLib.Task;
using EndpointData = System.Collections.Generic.IDictionary<string, object>;
using Lang = Zalrelor.Sherlock.Game.Controller.Localization.Generated.Lang;
using Zalrelor.UnityCoreLib.Core.Result;
using MoonSharp.Interpreter;

namespace Zalrelor.Sherlock.Game.Controller.Investigation
{
    public class StartSimpleActionTask : StartActionTask
    {
        public StartSimpleActionTask([NotNull] IInputController inputController,
                                     [NotNull] ISceneSaveController sceneSaveController,
                                     [NotNull] IPlayerController playerController,
                                     [NotNull] IInvestigationTaskFactory factory,
                                     [NotNull] IGameService gameService,
                                     [NotNull] IInvestigation investigation,
                                     [NotNull] IMission mission,
                                     [NotNull] IMissionAction action)
            : base(inputController, sceneSaveController, playerController, factory, gameService, investigation, mission, action)
        {
            // The base constructor has already run, so this type check comes after the shared
            // setup.
            if (action.type != MissionActionType.Simple)
                throw new ArgumentException("Must have type " + MissionActionType.Simple, nameof(action));
        }

        protected override void StartAction(IInvestigation investigation, IMission mission, IMissionAction action)
        {
            // StartCompleteProceed runs before the factory call, so it has already happened if
            // creating the apply task throws.
            action.StartCompleteProceed();

            ITask<object> asyncTask;

            // ScriptRuntimeException is caught before Exception because C# rejects a general catch
            // placed ahead of a more specific one. Script errors map to RUN_EMBEDDED_SCRIPT_ERROR
            // and every other exception to UNKNOWN.
            try
            {
                asyncTask = _factory.CreateSimpleActionApply(investigation, mission, action);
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

            // The apply result comes back in OnActionApply, which begins completion only when the
            // result has no error.
            ExecuteChildTask(asyncTask, OnActionApply);
        }

        protected override void DoInterrupt() { }
        protected override void DoManagedDispose() { }

        private void OnActionApply(ITaskResult<ITask<object>, object> res)
        {
            // A result that arrives after the task has left its working phase is ignored.
            if (!isWorkingPhase)
                return;

            // ExecuteChildTaskAndComplete receives the code and message to use if completing
            // fails. An apply error instead ends the task with ACTION_APPLY_FAILED, wrapping the
            // child's error.
            if (res.error == null)
                ExecuteChildTaskAndComplete(_factory.CreateCompleteAction(_investigation, _mission, _action),
                                            InvestigationErrorCode.COMPLETE_ACTION_FAILED,
                                            GetErrorDesc("Complete action failed"),
                                            Lang.investigationErrorCompleteActionFailedMsg);
            else
                FailWith(InvestigationErrorCode.ACTION_APPLY_FAILED, GetErrorDesc("Action apply sequence failed"),
                         Lang.investigationErrorActionApplyFailedMsg, parentError: res.error);
        }
    }
}
