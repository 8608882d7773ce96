using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.Booster
{
    /// <summary>
    /// The system that EmitBoosterInputSystem implements, as the factories return it.
    /// </summary>
    public interface IEmitBoosterInputSystem : IReactiveSystem, ICleanupSystem
    {
    }
}
