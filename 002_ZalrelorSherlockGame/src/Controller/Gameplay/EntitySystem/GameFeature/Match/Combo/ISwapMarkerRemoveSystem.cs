using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Match.Combo
{
    /// <summary>
    /// The system that SwapMarkerRemoveSystem implements, as the factories return it.
    /// </summary>
    public interface ISwapMarkerRemoveSystem : IReactiveSystem
    {
    }
}
