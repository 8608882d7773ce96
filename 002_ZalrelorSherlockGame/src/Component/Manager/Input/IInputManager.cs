/*
 * Checks for a pointer click filtered by component type TComponent, returning true or false and
 * the click position through an out value.
 */
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.Manager.Input
{
	public interface IInputManager
	{
		bool GetPointerClick<TComponent>(out Vector3 position)
			where TComponent : UnityEngine.Component;
	}
}
