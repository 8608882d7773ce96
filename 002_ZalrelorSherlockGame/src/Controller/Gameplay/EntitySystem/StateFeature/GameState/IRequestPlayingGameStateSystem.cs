using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.GameState
{
    /// <summary>
    /// The system that RequestPlayingGameStateSystem implements, as the factories return it.
    /// </summary>
    public interface IRequestPlayingGameStateSystem : IReactiveSystem
    {
    }
}
