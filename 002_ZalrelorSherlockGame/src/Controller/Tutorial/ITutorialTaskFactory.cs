/*
 * Creates tutorial tasks: a skippable task that shows one step in a given window, and a disposable
 * task built from TutorialData.
 */
using Zalrelor.Sherlock.Game.Model.Tutorial;
using Zalrelor.Sherlock.Game.View.UI.Window.Tutorial;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Tutorial
{
	public interface ITutorialTaskFactory : IFactory
	{
		[NotNull]
		IShowTutorialWindowTask CreateShowWindow(
			[NotNull] IUITutorialWindow window,
			[NotNull] ITutorialStep stepData);

		[NotNull]
		ITutorialTask CreateTutorialTask([NotNull] TutorialData data);
	}
}
