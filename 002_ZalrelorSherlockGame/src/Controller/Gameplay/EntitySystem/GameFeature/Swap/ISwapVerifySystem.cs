using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Swap
{
    /// <summary>
    /// The system that SwapVerifySystem implements, as the factories return it.
    /// </summary>
    public interface ISwapVerifySystem : IInitializeSystem, IExecuteSystem
    {
    }
}
