using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Fall
{
    /// <summary>
    /// The system that FallAnimationSystem implements, as the factories return it.
    /// </summary>
    public interface IFallAnimationSystem : IReactiveSystem, ITearDownSystem
    {
    }
}
