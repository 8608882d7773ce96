/*
 * Adds to the GameObject wrapper one component of type TComponent, fixed at construction either by
 * a GetComponent lookup or supplied by the caller. Both constructors throw rather than store null,
 * so component is never null.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component
{
	/// <summary>
	/// Обертка для UnityEngine.GameObject.
	/// </summary>
	public class UnityGameObject<TComponent> : UnityGameObject, IGameObject<TComponent> where TComponent : class
	{
		private readonly TComponent _component;

		public UnityGameObject([NotNull] GameObject gameObject) : base(gameObject)
		{
			_component = gameObject.GetComponent<TComponent>();
			if (_component == null)
			{
				throw new ArgumentException("Can't find component of type <" + typeof(TComponent) + ">.", "gameObject");
			}
		}

		public UnityGameObject([NotNull] GameObject gameObject, [NotNull] TComponent component) : base(gameObject)
		{
			if (component == null)
			{
				throw new ArgumentNullException("component");
			}

			_component = component;
		}

		public TComponent component
		{
			get { return _component; }
		}
	}
}
