/*
 * Marks one mission action as completed, and fails instead of completing it a second time. The
 * action is fixed in the constructor and released on dispose.
 */
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Model.Investigation;
using JetBrains.Annotations;
using System;
using Zalrelor.UnityCoreLib.Core.Error;

namespace Zalrelor.Sherlock.Game.Controller.Investigation
{
    /// <summary>
    /// Задача выполнения действия, когда оно уже завершено.
    /// </summary>
    public class ActionCompletedTask : InvestigationTask
    {
        private IMissionAction _action;

        public ActionCompletedTask([NotNull]IMissionAction action)
        {
            if (action == null)
                throw new ArgumentNullException("action");

            _action = action;
        }

        protected override void DoManagedDispose()
        {
            _action = null;
        }

        protected override void DoExecute()
        {
            // A second completion is refused with TRYING_COMPLETE_COMPLETED_ACTION and the action
            // is left untouched. The return keeps Succeed from running after the failure.
            if (_action.isCompleted)
            {
                FailWith(InvestigationErrorCode.TRYING_COMPLETE_COMPLETED_ACTION,
                    "Action already completed",
                    Lang.investigationErrorTryingCompleteCompletedActionMsg);
                return;
            }

            // Complete runs before Succeed, so anything waiting on this task sees the action
            // already completed.
            _action.Complete();
            Succeed();
        }

        protected override void DoInterrupt()
        {

        }
    }
}
