using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.AddMoves
{
    /// <summary>
    /// The system that AddMovesSystem implements, as the factories return it.
    /// </summary>
    public interface IAddMovesSystem : IExecuteSystem
    {
    }
}
