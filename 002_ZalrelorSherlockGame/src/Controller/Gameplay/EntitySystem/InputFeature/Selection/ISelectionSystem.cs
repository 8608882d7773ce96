using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.Selection
{
    /// <summary>
    /// The system that SelectionSystem implements, as the factories return it.
    /// </summary>
    public interface ISelectionSystem : IReactiveSystem
    {
    }
}
