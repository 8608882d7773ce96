using System.Collections.Generic;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component
{
	/// <summary>
	/// Игровой объект.
	/// </summary>
	public interface IGameObject
	{
		Vector3 position { get; set; }

		Vector3 localPosition { get; set; }

		/// <summary>
		/// Euler angles in degrees.
		/// </summary>
		Vector3 rotation { get; set; }

		Vector3 localScale { get; set; }

		int layer { get; set; }

		bool IsGameObjectDestroyed();

		GameObject GetGameObject();

		IGameObject GetParent();

		/// <summary>
		/// Null detaches the object to the scene root.
		/// </summary>
		void SetParent(IGameObject parent);

		void SetIsActiveSelf(bool value);

		TComponent AddComponent<TComponent>() where TComponent : UnityEngine.Component;

		TComponent GetComponent<TComponent>();

		TComponent[] GetComponents<TComponent>();

		List<TComponent> GetComponents<TComponent>(List<TComponent> components);

		List<TComponent> GetComponentsInChildren<TComponent>(List<TComponent> components);
	}
}
