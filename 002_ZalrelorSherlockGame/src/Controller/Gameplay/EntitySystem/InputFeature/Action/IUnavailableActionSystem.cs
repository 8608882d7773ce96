using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.Action
{
    /// <summary>
    /// The system that UnavailableActionSystem implements, as the factories return it.
    /// </summary>
    public interface IUnavailableActionSystem : IReactiveSystem
    {
    }
}
