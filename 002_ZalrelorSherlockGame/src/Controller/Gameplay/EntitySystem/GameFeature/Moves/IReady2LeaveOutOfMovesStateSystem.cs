using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Moves
{
    /// <summary>
    /// The system that Ready2LeaveOutOfMovesStateSystem implements, as the factories return it.
    /// </summary>
    public interface IReady2LeaveOutOfMovesStateSystem : IReactiveSystem
    {
    }
}
