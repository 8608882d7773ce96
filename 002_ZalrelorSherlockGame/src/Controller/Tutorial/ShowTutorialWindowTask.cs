using System;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Tutorial;
using Zalrelor.Sherlock.Game.View.UI.Cover;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.Window.Tutorial;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Tutorial
{
	/// <summary>
	/// Shows one tutorial step in the tutorial window. The step ends when the window closes: by
	/// Skip, or by the window's skip button on a step that can be skipped.
	/// </summary>
	public class ShowTutorialWindowTask : ShowWindowTask<IUITutorialWindow>, IShowTutorialWindowTask
	{
		private IUIController _uiController;

		private ITutorialStep _step;

		public ShowTutorialWindowTask(
			[NotNull] IWindowController windowController,
			[NotNull] IAudioController audioController,
			[NotNull] IUIAnimationFactory uiAnimationFactory,
			[NotNull] IUIController uiController) : base(windowController, audioController, uiAnimationFactory)
		{
			_uiController = uiController ?? throw new ArgumentNullException(nameof(uiController));
		}

		// The window's own cover has holes over the highlighted elements, so the screen's elements stay shown.
		public override CoverMode coverMode => CoverMode.Hide;

		protected override string errorDomain => TutorialErrorCode.domain;

		protected override LogSection defaultLogSection => LogSection.Tutorial;

		public void Setup([NotNull] IUITutorialWindow window, [NotNull] ITutorialStep step)
		{
			_step = step ?? throw new ArgumentNullException(nameof(step));

			SetupComplete(window);
		}

		public void Skip()
		{
			if (isWorkingPhase)
			{
				Close();
			}
		}

		protected override ITask<object> CreatePrepareTask()
		{
			return null;
		}

		protected override void DoSetupWindow()
		{
			var step = _step;
			_window.Setup(step.localizedText, step.hintPosition, step.arrow.position, step.arrow.direction,
				_uiController.uiView.uiCamera, step.holes, step.isCanSkip);

			if (step.isCanSkip)
			{
				_window.skipTrigger?.AddTriggerCallback(OnSkipTriggered);
			}
		}

		protected override void OnComplete()
		{
			_window?.skipTrigger?.RemoveTriggerCallback(OnSkipTriggered);

			base.OnComplete();
		}

		protected override void DoManagedDispose()
		{
			_uiController = null;
			_step = null;
		}

		private void OnSkipTriggered(ITrigger trigger)
		{
			Skip();
		}
	}
}
