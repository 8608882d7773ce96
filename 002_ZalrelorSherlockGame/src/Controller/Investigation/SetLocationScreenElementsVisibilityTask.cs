/*
 * Sets the visibility of the top and bottom location screen elements through the investigation
 * controller, as a task of its own. Setup stores the two nullable flags and must run before
 * execution. An exception from the controller is logged and the task still succeeds, so a
 * visibility problem does not fail the task.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Investigation
{
	public class SetLocationScreenElementsVisibilityTask : InvestigationTask
	{
        private IInvestigationController _investigationController;
		private bool? _isTopVisible;
		private bool? _isBottomVisible;

        public SetLocationScreenElementsVisibilityTask([NotNull] IInvestigationController investigationController)
		{
			_investigationController = investigationController ?? 
			                           throw new ArgumentNullException(nameof(investigationController));
		}

        public void Setup(bool? isTopVisible, bool? isBottomVisible)
		{
			_isTopVisible = isTopVisible;
			_isBottomVisible = isBottomVisible;
			SetupComplete();
		}

		#region Impl

		protected override void DoExecute()
		{
            if (CheckIsSetupCompletedOrFail())
			{
				var controller = _investigationController;
				// No cut-scene name applies here, so the reason is built from null and the method
				// name.
				var reason = GetReason(null, nameof(DoExecute));
				try
				{
                    controller.SetLocationScreenElementsVisibility(
                        _isTopVisible, _isBottomVisible, reason);
				}
				catch (Exception e)
				{
					LogUtil.Error($"SetLocationScreenElementsVisibility failed with exception: {e}",
						nameof(SetLocationScreenElementsVisibilityTask), nameof(DoExecute));
				}

                // Reached whether or not the controller call threw.
                Succeed();
			}
		}

		protected override void DoInterrupt()
		{
		}

		protected override void DoManagedDispose()
		{
            _isTopVisible = null;
            _isBottomVisible = null;
            _investigationController = null;
        }

		#endregion
	}
}
