using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem
{
    /// <summary>
    /// The system that MultiCycleFeature implements, as the factories return it.
    /// </summary>
    public interface IMultiCycleFeature : IInitializeSystem, IExecuteSystem, ICleanupSystem, ITearDownSystem
    {
    }
}
