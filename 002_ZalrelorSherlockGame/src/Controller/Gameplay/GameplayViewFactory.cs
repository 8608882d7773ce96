/*
 * Creates and releases gameplay view objects through a game object pool and keeps the animation
 * manager in step with them. Every object allocated through InstantiatePrefab is registered with
 * the manager if it has an IGameplayAnimatedView component. ReleaseView unregisters that component
 * before returning the object to the pool, so the manager's per-frame updates reach only views
 * that are in use. Setup must supply the pool before any allocation or release.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using Zalrelor.Sherlock.Support.Pool;
using JetBrains.Annotations;
using System;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
	/// <summary>
	/// Фабрика компонентов, относящихся к отображению миниигры.
	/// </summary>
	public class GameplayViewFactory : FactoryByDependencyInjection, IGameplayViewFactory
	{
		/// <summary>
		/// Пул игровых объектов.
		/// </summary>
		private IGameObjectPool _gameObjectPool;

		/// <summary>
		/// Менеджер анимаций миниигры.
		/// </summary>
		private IGameplayAnimationManager _gameplayAnimationManager;

		/// <see cref="FactoryByDependencyInjection.FactoryByDependencyInjection(IDependencyInjection)"/>
		public GameplayViewFactory([NotNull] IGameplayAnimationManager gameplayAnimationManager, [NotNull] IDependencyInjection dependencyInjection) : base(dependencyInjection)
		{
			// The throw expression rejects null at construction, so later code uses the manager
			// without checking it.
			_gameplayAnimationManager = gameplayAnimationManager
				?? throw new ArgumentNullException(nameof(gameplayAnimationManager));
		}

		/// <see cref="IGameplayViewFactory.gameObjectPool"/>
		public IGameObjectPool gameObjectPool
		{
			get
			{
				return _gameObjectPool;
			}
		}

		/// <summary>
		/// Провести предварительную настройку для фабрики.
		/// </summary>
		/// <param name="value">Пул игровых объектов.</param>
		public void Setup(IGameObjectPool value)
		{
			_gameObjectPool = value ?? throw new ArgumentNullException(nameof(value));

			SetupComplete(true);
		}

		/// <see cref="IGameplayViewFactory.GetElementView(IAsset, IGameObject, Vector3)"/>
		public IGameObject GetElementView(IAsset asset, IGameObject parent, Vector3 position)
		{
			if (asset == null)
			{
				throw new ArgumentNullException(nameof(asset));
			}

			// Allocates with the base Component type, so any prefab is accepted; a null parent is
			// passed on to the pool as given.
			return InstantiatePrefab<UnityEngine.Component>(parent, asset, position);
		}

		/// <see cref="IGameplayViewFactory.GetAnimationView"/>
		public IGameObject<TAnimatedView> GetAnimationView<TAnimatedView>(IAsset asset, IGameObject parent, Vector3 position) where TAnimatedView: class, IGameplayAnimatedView
		{
			if (asset == null)
			{
				throw new ArgumentNullException(nameof(asset));
			}
			if (parent == null)
			{
				throw new ArgumentNullException(nameof(parent));
			}

			// TAnimatedView only selects the component type requested from the pool. Registration
			// with the animation manager happens in InstantiatePrefab for both public allocation
			// methods.
			return InstantiatePrefab<TAnimatedView>(parent, asset, position);
		}

		/// <see cref="IGameplayViewFactory.ReleaseElementView(IGameObject)"/>
		public void ReleaseElementView(IGameObject elementView)
		{
			if (elementView == null)
			{
				throw new ArgumentNullException(nameof(elementView));
			}

			ReleaseView(elementView);
		}

		/// <see cref="IGameplayViewFactory.ReleaseAnimationView(IGameObject)"/>
		public void ReleaseAnimationView(IGameObject animationView)
		{
			if (animationView == null)
			{
				throw new ArgumentNullException(nameof(animationView));
			}

			ReleaseView(animationView);
		}

		protected override void DoManagedDispose()
		{
			// The factory disposes the pool it received in Setup, so the pool must not be used
			// elsewhere once this factory is disposed.
			_gameObjectPool?.Dispose();
			_gameObjectPool = null;

			// The animation manager is only dereferenced, not disposed.
			_gameplayAnimationManager = null;
		}

		private IGameObject<TComponent> InstantiatePrefab<TComponent>(IGameObject parent, IAsset asset, Vector3 position) where TComponent: class
		{
			CheckIsSetupCompleted();

			var result = _gameObjectPool.Allocate<TComponent>(asset, parent, position);

			// Registration is what makes the animation manager call ScheduleUpdate on this view
			// each frame. Releasing the view without unregistering it would leave a pooled object
			// in the manager's list.
			var animatedView = result.GetComponent<IGameplayAnimatedView>();
			if (animatedView != null)
			{
				_gameplayAnimationManager.RegisterAnimation(animatedView);
			}

			return result;
		}

		private void ReleaseView(IGameObject view)
		{
			CheckIsSetupCompleted();

			var animatedView = view.GetComponent<IGameplayAnimatedView>();
			if (animatedView != null)
			{
				_gameplayAnimationManager.UnregisterAnimation(animatedView);
			}

			// Unregistering comes first, so the view is out of the animation list before the pool
			// takes it back.
			_gameObjectPool.Release(view);
		}
	}
}
