using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Booster
{
    /// <summary>
    /// The system that CancelBoosterByStateSystem implements, as the factories return it.
    /// </summary>
    public interface ICancelBoosterByStateSystem : IReactiveSystem, ITearDownSystem
    {
    }
}
