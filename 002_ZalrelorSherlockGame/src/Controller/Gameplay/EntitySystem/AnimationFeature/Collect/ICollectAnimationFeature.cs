using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Collect
{
    /// <summary>
    /// The system that CollectAnimationFeature implements, as the factories return it.
    /// </summary>
    public interface ICollectAnimationFeature : IInitializeSystem, IExecuteSystem, ICleanupSystem, ITearDownSystem
    {
    }
}
