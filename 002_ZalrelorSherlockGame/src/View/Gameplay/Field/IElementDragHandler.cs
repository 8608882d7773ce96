using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Field
{
		/// <summary>
		/// Drag handling for board elements; returning false ends the drag.
		/// </summary>
		public interface IElementDragHandler
		{
				/// <summary>
				/// Обработать событие начала перетаскивания.
				/// </summary>
				/// <param name="value">Координаты указателя на экране.</param>
				/// <returns>True, если успешно обработано и перетаскивание
				/// должно продолжиться. В ином случае - false.</returns>
				bool OnBeginDrag(Vector2 value);

				/// <summary>
				/// Обработать событие процесса перетаскивания.
				/// </summary>
				/// <param name="value">Координаты указателя на экране.</param>
				/// <returns>True, если успешно обработано и перетаскивание
				/// должно продолжиться. В ином случае - false.</returns>
				bool OnDrag(Vector2 value);

				/// <summary>
				/// Обработать событие прерывания перетаскивания.
				/// </summary>
				void OnCancelDrag();
		}
}
