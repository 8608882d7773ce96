/*
 * Plays a cut-scene task as a child of this task while the location screen elements are hidden and
 * player input is off. Setup must first supply the child task and a non-empty name. DoExecute
 * hides both element groups, disables interaction with this task as the owner, and runs the child,
 * passing PLAYING_CUT_SCENE_FAILED and its messages for a failure. OnComplete shows the elements
 * again and re-enables interaction under the same owner.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Investigation
{
	public class PlayCutSceneTask : InvestigationTask
	{
		private IInvestigationController _investigationController;
		private IInputController _inputController;

		private ITask<object> _cutSceneTask;
		private string _cutSceneName;

		public PlayCutSceneTask([NotNull] IInvestigationController investigationController,
			[NotNull] IInputController inputController)
		{
			_investigationController = investigationController ?? throw new ArgumentNullException(nameof(investigationController));
			_inputController = inputController ?? throw new ArgumentNullException(nameof(inputController));
		}

		public void Setup([NotNull] ITask<object> cutSceneTask, [NotNull, NotEmpty] string cutSceneName)
		{
			// The name is checked before the task, so when both arguments are bad the exception is
			// about the name.
			if (string.IsNullOrEmpty(cutSceneName))
			{
				throw new ArgumentNullOrEmptyException(nameof(cutSceneName), cutSceneName);
			}

			_cutSceneTask = cutSceneTask ?? throw new ArgumentNullException(nameof(cutSceneTask));
			_cutSceneName = cutSceneName;
			SetupComplete();
		}

		#region Impl

		protected override void DoExecute()
		{
			// Nothing is hidden or disabled unless Setup has completed.
			if (CheckIsSetupCompletedOrFail())
			{
			    _investigationController.SetLocationScreenElementsVisibility(false, false, GetReason(_cutSceneName, nameof(DoExecute)));

				_inputController.DisableInteraction(this);
				ExecuteChildTaskAndComplete(_cutSceneTask, InvestigationErrorCode.PLAYING_CUT_SCENE_FAILED, $"Cut scene <{_cutSceneName}> task failed.",
				                       Lang.investigationErrorPlayingCutSceneFailedMsg);
			}
		}

		protected override void OnComplete()
		{
			base.OnComplete();

		    // Restores both element groups hidden in DoExecute, with a reason built from the
		    // cut-scene name and this method.
		    _investigationController.SetLocationScreenElementsVisibility(true, true, GetReason(_cutSceneName, nameof(OnComplete)));
			
			_inputController.EnableInteraction(this);
		}

		protected override void DoInterrupt()
		{
		}

		protected override void DoManagedDispose()
		{
			_inputController = null;
			_investigationController = null;
			_cutSceneTask = null;
			_cutSceneName = null;
		}
		#endregion
	}
}
