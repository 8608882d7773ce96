using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common
{
    /// <summary>
    /// A lock of entities that is held while entities of another group exist.
    /// </summary>
    public interface IFeatureLockIndirectSubSystem<TLockEntity> : IFeatureLockSubSystem<TLockEntity>
        where TLockEntity : class, IEntity
    {
    }
}
