using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Fall
{
    /// <summary>
    /// The system that FallSystem implements, as the factories return it.
    /// </summary>
    public interface IFallSystem : IReactiveSystem
    {
    }
}
