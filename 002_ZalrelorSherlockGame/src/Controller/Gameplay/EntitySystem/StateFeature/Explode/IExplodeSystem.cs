using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Explode
{
    /// <summary>
    /// The system that ExplodeSystem implements, as the factories return it.
    /// </summary>
    public interface IExplodeSystem : IReactiveSystem
    {
    }
}
