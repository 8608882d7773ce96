using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Animation
{
    /// <summary>
    /// The system that AnimationSystem implements, as the factories return it.
    /// </summary>
    public interface IAnimationSystem : IReactiveSystem, IInitializeSystem, ITearDownSystem
    {
    }
}
