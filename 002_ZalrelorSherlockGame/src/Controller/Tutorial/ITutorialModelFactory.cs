using Zalrelor.Sherlock.Game.Model.Tutorial;
using Zalrelor.Sherlock.Game.View.UI.Cover;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Tutorial
{
	/// <summary>
	/// Creates the data for tutorial steps, either from separate parameters or from a builder.
	/// </summary>
	public interface ITutorialModelFactory : IFactory
	{
		/// <summary>
		/// Создать структуру данных шага.
		/// </summary>
		/// <param name="localizedText">Локализованный текст.</param>
		/// <param name="hintPosition">Позиция слоя подсказки.</param>
		/// <param name="arrow">Позиция стрелки.</param>
		/// <param name="holes">Прорези в экране.</param>
		/// <param name="isCanSkip">Можно ли пропустить шаг.</param>
		/// <param name="completeTrigger">Триггер завершения шага.</param>
		[NotNull]
		ITutorialStep CreateStep(
			[CanBeNull] string localizedText,
			TutorialHintPositionData hintPosition,
			TutorialArrowData arrow,
			[CanBeNull] FillCoverHole[] holes,
			bool isCanSkip,
			ITrigger completeTrigger = null);

		/// <summary>
		/// Создать структуру данных шага.
		/// </summary>
		/// <param name="data">Структура данных.</param>
		[NotNull]
		ITutorialStep CreateStep(TutorialStepData data);

		/// <summary>
		/// Returns a builder for putting a step together piece by piece.
		/// </summary>
		[NotNull]
		ITutorialStepBuilder CreateBuilder();
	}
}
