/*
 * Completes a WithTimer mission action. The action is first told that completion has started. Then
 * a sequence task runs two children in the order they are added: the timer action's apply step,
 * then the complete-action step. Both children are built by the investigation task factory from
 * the investigation, mission and action held by the MissionActionBaseTask base. The sequence comes
 * from the common task factory, and this task ends with the sequence's outcome.
 */
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.SceneSave;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.Controller.Investigation
{
    /// <summary>
    /// Задача завершения действия с таймером.
    /// </summary>
    public class ActionWithTimerCompleteTask : MissionActionBaseTask
    {
        private ICommonTaskFactory _commonTaskFactory;

        public ActionWithTimerCompleteTask([NotNull]IInputController inputController, [NotNull]ISceneSaveController sceneSaveController,
            [NotNull]ICommonTaskFactory commonTaskFactory,
            [NotNull]IInvestigationTaskFactory factory,
            [NotNull]IInvestigation investigation, [NotNull]IMission mission, [NotNull]IMissionAction action) : base(inputController, sceneSaveController, factory, investigation, mission, action)
        {
            if (commonTaskFactory == null)
                throw new ArgumentNullException("commonTaskFactory");
            // Only WithTimer actions are accepted, because both child steps are the timer-specific
            // apply and complete for this action.
            if (action.type != MissionActionType.WithTimer)
                throw new ArgumentException("Must have type " + MissionActionType.WithTimer, "action");

            _commonTaskFactory = commonTaskFactory;
        }

        protected override void DoExecute()
        {
            // StartCompleteProceed is called before either child is created or run, so the apply
            // step already sees the action in that state.
            _action.StartCompleteProceed();

            // The apply step comes before the complete step, so the complete step runs only after
            // the apply step has finished.
            var seqTask = _commonTaskFactory.CreateSequence<object>();
            seqTask.Add(_factory.CreateActionWithTimerCompletedApply(_investigation, _mission, _action)); // Применяем действие.
            seqTask.Add(_factory.CreateCompleteAction(_investigation, _mission, _action)); // Отправка на сервер запроса завершения действия или ошибка.

            // Any failure of either step is reported under the single ACTION_COMPLETED_SEQUENCE_FAILED code, with
            // the child error attached.
            ExecuteChildTaskAndComplete(seqTask,
                InvestigationErrorCode.ACTION_COMPLETED_SEQUENCE_FAILED,
                "Apply (or complete request) action with timer failed",
                Lang.investigationErrorActionCompletedSequenceFailedMsg);
        }

        protected override void DoInterrupt()
        {

        }

        protected override void DoManagedDispose()
        {
            // Only the field added by this class is cleared here; the investigation, mission and
            // action fields come from the base task.
            _commonTaskFactory = null;
        }
    }
}
