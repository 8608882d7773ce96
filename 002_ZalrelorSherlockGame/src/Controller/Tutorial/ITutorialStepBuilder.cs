/*
 * Builder that collects one tutorial step. Calls mark the step skippable, add UI-element or
 * cell-block highlights and text, and set a completion trigger: UI trigger, swap or field idle.
 * CreateStep then produces the never-null step.
 */
using Zalrelor.Sherlock.Game.Model.Tutorial;
using Zalrelor.Sherlock.Game.Model.Tutorial.Pieces;
using Zalrelor.Sherlock.Game.Model.Tutorial.CompleteConditions;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Tutorial
{
	public interface ITutorialStepBuilder
	{
		/// <summary>
		/// Указать, что шаг можно пропустить.
		/// </summary>
		void CanSkip();

		void AddHighlight(TutorialHighlightUIElement data);
		void AddHighlight(TutorialHighlightCellBlock data);

		void AddText(TutorialText data);

		void CompleteOnUITrigger(TutorialCompleteOnUITrigger data);
		void CompleteOnSwap(TutorialCompleteOnSwapTrigger data);
		void CompleteOnFieldIdle(TutorialCompleteOnFieldIdleTrigger data);

		/// <summary>
		/// Создать объект шага.
		/// </summary>
		[NotNull]
		ITutorialStep CreateStep();
	}
}
