using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.GameState
{
    /// <summary>
    /// The system that ShowLevelGoalsWindowSystem implements, as the factories return it.
    /// </summary>
    public interface IShowLevelGoalsWindowSystem : IReactiveSystem
    {
    }
}
