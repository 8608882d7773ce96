using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Selection
{
    /// <summary>
    /// The system that SelectionViewSystem implements, as the factories return it.
    /// </summary>
    public interface ISelectionViewSystem : IReactiveSystem
    {
    }
}
