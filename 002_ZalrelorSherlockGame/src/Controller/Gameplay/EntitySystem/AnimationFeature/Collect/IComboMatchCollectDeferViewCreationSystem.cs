using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Collect
{
    /// <summary>
    /// The system that ComboMatchCollectDeferViewCreationSystem implements, as the factories return it.
    /// </summary>
    public interface IComboMatchCollectDeferViewCreationSystem : IReactiveSystem, ICleanupSystem
    {
    }
}
