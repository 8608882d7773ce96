using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Swap
{
    /// <summary>
    /// The system that SwapNotifySystem implements, as the factories return it.
    /// </summary>
    public interface ISwapNotifySystem : IInitializeSystem, ITearDownSystem
    {
    }
}
