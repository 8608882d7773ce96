using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.View
{
    /// <summary>
    /// The system that UpdateGameElementViewSystem implements, as the factories return it.
    /// </summary>
    public interface IUpdateGameElementViewSystem : IReactiveSystem
    {
    }
}
