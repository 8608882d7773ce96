using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game
{
    /// <summary>
    /// Marks data components that a game state intent carries over to the game state entity.
    /// </summary>
    public interface IGameStateDataComponent : IComponent
    {
    }
}
