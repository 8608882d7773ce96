/*
 * Receives a pointer down event with its position as a Vector2.
 */
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Field
{
		public interface IElementDownHandler
		{
				void OnPointerDown(Vector2 value);
		}
}
