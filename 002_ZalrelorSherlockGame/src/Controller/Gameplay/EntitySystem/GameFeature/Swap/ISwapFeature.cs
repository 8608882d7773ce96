using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Swap
{
    /// <summary>
    /// The system that SwapFeature implements, as the factories return it.
    /// </summary>
    public interface ISwapFeature : IInitializeSystem, IExecuteSystem, ICleanupSystem, ITearDownSystem
    {
    }
}
