using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.GameState
{
    /// <summary>
    /// The system that GameStateSwitchSystem implements, as the factories return it.
    /// </summary>
    public interface IGameStateSwitchSystem : IReactiveSystem
    {
    }
}
