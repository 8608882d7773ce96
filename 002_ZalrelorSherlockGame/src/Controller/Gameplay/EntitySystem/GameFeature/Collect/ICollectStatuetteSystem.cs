using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Collect
{
    /// <summary>
    /// The system that CollectStatuetteSystem implements, as the factories return it.
    /// </summary>
    public interface ICollectStatuetteSystem : IReactiveSystem
    {
    }
}
