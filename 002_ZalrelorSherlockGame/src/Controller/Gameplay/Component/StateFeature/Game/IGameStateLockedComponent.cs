using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game
{
    /// <summary>
    /// Marks the lock component of a game state; a change of one makes the state switch look again.
    /// </summary>
    public interface IGameStateLockedComponent : IComponent
    {
    }
}
