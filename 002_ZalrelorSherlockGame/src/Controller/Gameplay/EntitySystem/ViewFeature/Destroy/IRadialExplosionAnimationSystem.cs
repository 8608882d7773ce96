using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Destroy
{
    /// <summary>
    /// The system that RadialExplosionAnimationSystem implements, as the factories return it.
    /// </summary>
    public interface IRadialExplosionAnimationSystem : IReactiveSystem, ICleanupSystem
    {
    }
}
