using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Entitas;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Support
{
	/// <summary>
	/// Collects entities while active; count is the number collected.
	/// </summary>
	public interface IObserver
	{
		int count { get; }

		void Activate();
		void Deactivate();
		void ClearCollectedEntities();
	}

	/// <summary>
	/// Observer of the groups of one context.
	/// </summary>
	public interface IObserver<TEntity> : IObserver where TEntity : class, IEntity
	{
	}
}
