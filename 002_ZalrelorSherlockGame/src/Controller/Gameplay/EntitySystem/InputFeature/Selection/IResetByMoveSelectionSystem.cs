using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.Selection
{
    /// <summary>
    /// The system that ResetByMoveSelectionSystem implements, as the factories return it.
    /// </summary>
    public interface IResetByMoveSelectionSystem : ITearDownSystem
    {
    }
}
