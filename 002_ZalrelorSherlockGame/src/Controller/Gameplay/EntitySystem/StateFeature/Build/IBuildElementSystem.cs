using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Build
{
    /// <summary>
    /// The system that BuildElementSystem implements, as the factories return it.
    /// </summary>
    public interface IBuildElementSystem : IReactiveSystem
    {
    }
}
