/*
 * Looks up the goal renderer at a given index on the game panel of the UI view and either returns
 * a non-null renderer or throws. The two exception types the panel lookup can raise are rethrown
 * as InvalidOperationException with a message naming the cause, and the original is kept as the
 * inner exception.
 */
using Zalrelor.Sherlock.Game.View.UI.Panel.Goal;
using System;
using Zalrelor.Sherlock.Game.Controller.View.UI;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
	/// <summary>
	/// Расширение фабрики анимаций.
	/// </summary>
	public static class GameplayAnimationFactoryExtension
	{
		/// <summary>
		/// Возвращает отображение цели по индексу.
		/// </summary>
		/// <param name="factory">Фабрика анимаций.</param>
		/// <param name="uiController">Контроллер графического интерфейса.</param>
		/// <param name="goalIndex">Индекс цели.</param>
		public static IUIGoalRenderer GetGoalView(this IGameplayAnimationFactory factory,
			IUIController uiController, int goalIndex)
		{
			if (uiController == null)
			{
				throw new ArgumentNullException(nameof(uiController));
			}

			// The null-conditional turns a missing uiView into the same "not found" error as a
			// missing panel.
			var gamePanel = uiController.uiView?.gamePanel;
			if (gamePanel == null)
			{
				throw new InvalidOperationException("Goal panel view not found");
			}

			IUIGoalRenderer goalRenderer = null;
			try
			{
				//Отображение исследуемой цели
				goalRenderer = gamePanel.GetGoalView(goalIndex);
			}
			catch (ArgumentOutOfRangeException e)
			{
				throw new InvalidOperationException("Incorrect goal index", e);
			}
			catch (InvalidOperationException e)
			{
				throw new InvalidOperationException("Goal panel view was not set up", e);
			}

			if (goalRenderer == null)
			{
				throw new InvalidOperationException("Goal renderer not found");
			}

			return goalRenderer;
		}
	}
}
