using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    /// <summary>
    /// A system that fetches its group in Initialize and cleans each of its entities on every Cleanup.
    /// </summary>
    public interface IGroupCleanupSystem : IInitializeSystem, ICleanupSystem
    {
    }
}
