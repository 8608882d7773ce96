using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Moves
{
    /// <summary>
    /// The system that LockLeaveOutOfMovesStateSystem implements, as the factories return it.
    /// </summary>
    public interface ILockLeaveOutOfMovesStateSystem : ITearDownSystem
    {
    }
}
