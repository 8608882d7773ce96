/*
 * Runs whichever investigation the controller currently holds. It fails when there is none, starts
 * one that has not begun, and otherwise restores it through a child task. Starting is synchronous
 * and succeeds at once after the start analytics event. Restoring finishes in OnRestoreComplete,
 * which either tells the controller the investigation is restored or fails with RESTORE_FAILED,
 * carrying the child's error.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Investigation
{
	public class RunInvestigationTask : InvestigationTask
	{
		private IInvestigationController _investigationController;

		public RunInvestigationTask([NotNull] IInvestigationController investigationController)
		{
			if (investigationController == null) throw new ArgumentNullException(nameof(investigationController));
			_investigationController = investigationController;
		}

		#region Impl

		protected override void DoExecute()
		{
			var investigation = _investigationController.investigation;
			if (investigation == null)
			{
				FailWith(InvestigationErrorCode.INVESTIGATION_IS_NOT_SET, "Investigation is null",
					Lang.investigationErrorInvestigationIsNotSetMsg);
			}
			else if (investigation.state == InvestigationState.NotStarted)
			{
				SAnalytics.progression.InvestigationStart(investigation.chapter.season, investigation.chapter.num);
				_investigationController.StartInvestigation();

				Succeed();
			}
			else
			{
				// Any state other than NotStarted takes the restore path.
				var task = _investigationController.CreateInvestigationRestore();
				ExecuteChildTask(task, OnRestoreComplete);
			}
		}

		protected override void DoInterrupt()
		{
		}

		protected override void DoManagedDispose()
		{
			_investigationController = null;
		}

		private void OnRestoreComplete(ITaskResult<ITask<object>, object> res)
		{
			// A result that arrives when the task is no longer in its working phase is ignored.
			if (!isWorkingPhase) return;

			if (res.error == null)
			{
				_investigationController.InvestigationRestored();
				Succeed();
			}
			else
			{
				FailWith(InvestigationErrorCode.RESTORE_FAILED, "Investigation restore failed",
					Lang.investigationErrorRestoreFailedMsg,
					parentError: res.error);
			}
		}

		#endregion
	}
}
