using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.View
{
    /// <summary>
    /// The system that RemoveViewSystem implements, as the factories return it.
    /// </summary>
    public interface IRemoveViewSystem : IReactiveSystem, ITearDownSystem
    {
    }
}
