using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Sorting
{
    /// <summary>
    /// The system that SortingElementViewSystem implements, as the factories return it.
    /// </summary>
    public interface ISortingElementViewSystem : IInitializeSystem, ITearDownSystem
    {
    }
}
