using Entitas;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common
{
	/// <summary>
	/// A lock check per entity; SetAnyOfSubSystems accepts null.
	/// </summary>
	public interface IFeatureLockSubSystem<TEntity> : IFeatureLockSubSystem
		where TEntity : class, IEntity
	{
		bool IsLocked(TEntity entity);

		void SetAnyOfSubSystems(
			[CanBeNull] IFeatureLockSubSystem<TEntity>[] anyOfSubSystems
		);
	}

	/// <summary>
	/// A lock that FeatureLockSystem initializes and tears down with the others, whatever entity
	/// type it locks.
	/// </summary>
	public interface IFeatureLockSubSystem : IInitializeSystem, ITearDownSystem
	{
	}
}
