/*
 * Wraps a Unity GameObject so callers can read and change its transform, layer, activity, parent
 * and components without first checking whether it has been destroyed. Most members go through
 * InternalGetGameObject, which logs an error when the object is gone, and transform access goes
 * through GetTransform, which also warns. On a destroyed object, getters return Vector3.zero, 0,
 * null, default or an empty array, and setters do nothing. GetParent keeps one cached wrapper for
 * the parent, so repeated calls return the same instance while the parent is unchanged.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.View;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component
{
	/// <summary>
	/// Обертка для UnityEngine.GameObject.
	/// </summary>
	public class UnityGameObject : IGameObject
	{
		[NotNull]
		private readonly GameObject _gameObject;

		private IGameObject _parent;

		public UnityGameObject([NotNull] GameObject gameObject)
		{
			if (gameObject == null)
			{
				throw new ArgumentNullException("gameObject");
			}

			_gameObject = gameObject;
		}

		public Vector3 position
		{
			get
			{
				var transform = GetTransform();
				if (transform != null)
				{
					return transform.position;
				}

				return Vector3.zero;
			}

			set
			{
				var transform = GetTransform();
				if (transform != null)
				{
					transform.position = value;
				}
			}
		}

		public Vector3 localPosition
		{
			get
			{
				var transform = GetTransform();
				if (transform != null)
				{
					return transform.localPosition;
				}

				return Vector3.zero;
			}

			set
			{
				var transform = GetTransform();
				if (transform != null)
				{
					transform.localPosition = value;
				}
			}
		}

		public Vector3 rotation
		{
			get
			{
				var transform = GetTransform();
				if (transform != null)
				{
					// This is the world rotation, and Euler angles come back in the 0 to 360
					// range, so setting z to -90 reads back as 270.
					return transform.rotation.eulerAngles;
				}

				return Vector3.zero;
			}

			set
			{
				var transform = GetTransform();
				if (transform != null)
				{
					transform.rotation = Quaternion.Euler(value);
				}
			}
		}

		public Vector3 localScale
		{
			get
			{
				var transform = GetTransform();
				if (transform != null)
				{
					return transform.localScale;
				}

				return Vector3.zero;
			}

			set
			{
				var transform = GetTransform();
				if (transform != null)
				{
					transform.localScale = value;
				}
			}
		}

		public bool IsGameObjectDestroyed()
		{
			// The readonly field is never reassigned; the comparison uses UnityEngine.Object
			// equality, which reports a destroyed object as equal to null.
			return _gameObject == null;
		}

		/// <summary>
		/// Layer.
		/// </summary>
		public int layer
		{
			get
			{
				var gameObject = InternalGetGameObject();
				// Layer 0 is returned when the object is destroyed, the same value as Unity's
				// default layer.
				return gameObject == null
					? 0
					: gameObject.layer;
			}
			set
			{
				var gameObject = InternalGetGameObject();
				if (gameObject != null)
				{
					gameObject.layer = value;
				}
			}
		}

		/// <summary>
		/// Возвращает GameObject.
		/// </summary>
		public GameObject GetGameObject()
		{
			return _gameObject;
		}

		/// <summary>
		/// Возвращает родительский объект.
		/// </summary>
		public IGameObject GetParent()
		{
			var transform = GetTransform();
			var parentTransform = transform == null ? null : transform.parent;
			if (parentTransform != null)
			{
				var parent = _parent;
				var parentGameObject = parentTransform.gameObject;
				// The cache is reused only while it still wraps the current parent; after
				// reparenting, a new wrapper replaces it. A root object returns null and leaves
				// the cache as it was.
				if (parent != null && parent.GetGameObject() == parentGameObject)
				{
					return parent;
				}

				return _parent = new UnityGameObject(parentGameObject);
			}

			return null;
		}

		/// <summary>
		/// Устанавливает родительский объект.
		/// </summary>
		public void SetParent(IGameObject parent)
		{
			if (!IsGameObjectDestroyed())
			{
				// Assigning transform.parent keeps the world position, rotation and scale; null
				// detaches the object to the scene root.
				_gameObject.transform.parent = parent == null
					? null
					: parent.GetGameObject().transform;
			}
		}

		/// <summary>
		/// Возвращает значение, определяющее, активен ли объект.
		/// </summary>
		public bool IsActiveSelf()
		{
			// Checks activeSelf only, so an object whose own flag is on reads as active even under
			// an inactive parent.
			return !IsGameObjectDestroyed() && _gameObject.activeSelf;
		}

		/// <summary>
		/// Устанавливает значение, определяющее, активен ли объект.
		/// </summary>
		public void SetIsActiveSelf(bool value)
		{
			if (!IsGameObjectDestroyed())
			{
				_gameObject.SetActive(value);
			}
		}

		/// <summary>
		/// Добавить компонент.
		/// </summary>
		/// <typeparam name="TComponent">Тип.</typeparam>
		public TComponent AddComponent<TComponent>() where TComponent : UnityEngine.Component
		{
			var gameObject = InternalGetGameObject();
			if (gameObject != null)
			{
				return gameObject.AddComponent<TComponent>();
			}

			// Returns null for a destroyed object instead of throwing, so callers must check the
			// result.
			return default(TComponent);
		}

		/// <summary>
		/// Получить компонент.
		/// </summary>
		/// <typeparam name="TComponent">Тип.</typeparam>
		public TComponent GetComponent<TComponent>()
		{
			var gameObject = InternalGetGameObject();
			if (gameObject != null)
			{
				return gameObject.GetComponent<TComponent>();
			}

			return default(TComponent);
		}

		/// <summary>
		/// Получить компоненты.
		/// </summary>
		/// <typeparam name="TComponent">Тип.</typeparam>
		public TComponent[] GetComponents<TComponent>()
		{
			var gameObject = InternalGetGameObject();
			if (gameObject != null)
			{
				return gameObject.GetComponents<TComponent>();
			}

			return new TComponent[0];
		}

		/// <summary>
		/// Получить компоненты.
		/// </summary>
		/// <typeparam name="TComponent">Тип.</typeparam>
		public List<TComponent> GetComponents<TComponent>(List<TComponent> components)
		{
			if (components == null)
			{
				throw new ArgumentNullException("components");
			}

			// The caller's list is cleared first and filled in place, so it holds only this
			// object's components, stays empty when the object is destroyed, and no new list is
			// allocated.
			components.Clear();
			var gameObject = InternalGetGameObject();
			if (gameObject != null)
			{
				gameObject.GetComponents(components);
			}

			return components;
		}

		/// <summary>
		/// Получить компоненты у себя в дочерних объектах.
		/// </summary>
		/// <typeparam name="TComponent">Тип компонента.</typeparam>
		/// <param name="components">Список компонентов.</param>
		/// <returns>Список компонентов.</returns>
		public List<TComponent> GetComponentsInChildren<TComponent>(List<TComponent> components)
		{
			if (components == null)
			{
				throw new ArgumentNullException("components");
			}

			components.Clear();
			var gameObject = InternalGetGameObject();
			if (gameObject != null)
			{
				// Unity's lookup includes components on the object itself as well as on its
				// children.
				gameObject.GetComponentsInChildren(components);
			}

			return components;
		}

		/// <summary>
		/// Получить трансформ.
		/// </summary>
		[CanBeNull]
		protected Transform GetTransform()
		{
			var gameObject = InternalGetGameObject();
			var rt = gameObject == null ? null : gameObject.transform;
			if (rt == null)
			{
				// On a destroyed object, this warning follows the error already logged by
				// InternalGetGameObject.
				LogUtil.Warn("Not found transform for " + this + ".", "UnityGameObject", "GetTransform");
			}

			return rt;
		}

		[CanBeNull]
		protected GameObject InternalGetGameObject()
		{
			if (_gameObject == null)
			{
				LogUtil.Error("Trying to access destroyed GameObject in " + this + ".", "UnityGameObject", "InternalGetGameObject");
			}

			return _gameObject;
		}
	}
}
