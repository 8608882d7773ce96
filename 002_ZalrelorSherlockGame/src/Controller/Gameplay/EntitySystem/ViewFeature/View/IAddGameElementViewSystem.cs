using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.View
{
    /// <summary>
    /// The system that AddGameElementViewSystem implements, as the factories return it.
    /// </summary>
    public interface IAddGameElementViewSystem : IReactiveSystem, ICleanupSystem
    {
    }
}
