using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Replace
{
    /// <summary>
    /// The system that ReplaceElementAnimationSystem implements, as the factories return it.
    /// </summary>
    public interface IReplaceElementAnimationSystem : IReactiveSystem
    {
    }
}
