using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.AddMoves
{
    /// <summary>
    /// The system that AdditionalMovesSystem implements, as the factories return it.
    /// </summary>
    public interface IAdditionalMovesSystem : IReactiveSystem
    {
    }
}
