using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Fall
{
    /// <summary>
    /// The system that EntryFallSystem implements, as the factories return it.
    /// </summary>
    public interface IEntryFallSystem : IReactiveSystem, ICleanupSystem
    {
    }
}
