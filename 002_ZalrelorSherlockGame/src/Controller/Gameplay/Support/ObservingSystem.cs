/*
 * A reactive system base that runs DoExecute only when its observer has counted events since the
 * last clear. The observer is either passed in or created by the subclass's GetObserver, which the
 * constructor calls. That call runs before the derived constructor body, so GetObserver must not
 * rely on fields that body assigns.
 */
using System;
using Entitas;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Support
{
	/// <summary>
	/// Система с Observer
	/// </summary>
	public abstract class ObservingSystem<TEntity> : IReactiveSystem where TEntity : class, IEntity
	{
		private readonly IObserver<TEntity> _observer;

		private string _toStringCache;

		protected ObservingSystem([NotNull] IContext<TEntity> context)
		{
			if (context == null)
				throw new ArgumentNullException(nameof(context));

			InitObserver(context, out _observer);
		}

		protected ObservingSystem([NotNull] IObserver<TEntity> observer)
		{
			if (observer == null)
				throw new ArgumentNullException(nameof(observer));
			
			_observer = observer;
		}

		~ObservingSystem()
		{
			Deactivate();
		}
		
		public void Activate()
		{
			_observer.Activate();
		}

		public void Deactivate()
		{
			// The null-conditional covers a finalizer that runs after a constructor threw before
			// _observer was set.
			_observer?.Deactivate();
		}

		public void Clear()
		{
			_observer.ClearCollectedEntities();
		}

		public void Execute()
		{
			if (_observer.count != 0)
			{
				// The count is cleared before DoExecute, so events raised during DoExecute are
				// counted for the next Execute rather than being lost.
				_observer.ClearCollectedEntities();

				DoExecute();
			}
		}
		
		protected abstract IObserver<TEntity> GetObserver([NotNull] IContext<TEntity> context);

		protected abstract void DoExecute();

		public override string ToString()
		{
			if (_toStringCache == null)
				_toStringCache = $"ObservingSystem({GetType().Name})";

			return _toStringCache;
		}

		private void InitObserver([NotNull] IContext<TEntity> context, out IObserver<TEntity> collector)
		{
			collector = GetObserver(context);
		}
	}
}
