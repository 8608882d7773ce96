using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Hint
{
    /// <summary>
    /// The system that HintFeature implements, as the factories return it.
    /// </summary>
    public interface IHintFeature : IInitializeSystem, IExecuteSystem, ICleanupSystem, ITearDownSystem
    {
    }
}
