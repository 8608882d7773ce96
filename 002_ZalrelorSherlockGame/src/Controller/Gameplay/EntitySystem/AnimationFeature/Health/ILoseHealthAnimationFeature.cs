using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Health
{
    /// <summary>
    /// The system that LoseHealthAnimationFeature implements, as the factories return it.
    /// </summary>
    public interface ILoseHealthAnimationFeature : IInitializeSystem, IExecuteSystem, ICleanupSystem, ITearDownSystem
    {
    }
}
