using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Moves
{
    /// <summary>
    /// The system that LeaveOutOfMovesStateSystem implements, as the factories return it.
    /// </summary>
    public interface ILeaveOutOfMovesStateSystem : IReactiveSystem
    {
    }
}
