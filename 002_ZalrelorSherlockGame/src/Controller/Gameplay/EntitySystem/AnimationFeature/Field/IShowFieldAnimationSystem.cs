using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Field
{
    /// <summary>
    /// The system that ShowFieldAnimationSystem implements, as the factories return it.
    /// </summary>
    public interface IShowFieldAnimationSystem : IReactiveSystem, IInitializeSystem
    {
    }
}
