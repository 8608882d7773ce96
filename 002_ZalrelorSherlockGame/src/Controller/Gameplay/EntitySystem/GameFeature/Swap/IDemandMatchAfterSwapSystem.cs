using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Swap
{
    /// <summary>
    /// The system that DemandMatchAfterSwapSystem implements, as the factories return it.
    /// </summary>
    public interface IDemandMatchAfterSwapSystem : IReactiveSystem
    {
    }
}
