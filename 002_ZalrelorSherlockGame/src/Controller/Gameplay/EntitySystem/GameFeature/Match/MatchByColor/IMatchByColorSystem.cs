using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Match.MatchByColor
{
    /// <summary>
    /// The system that MatchByColorSystem implements, as the factories return it.
    /// </summary>
    public interface IMatchByColorSystem : IInitializeSystem, IExecuteSystem, ICleanupSystem
    {
    }
}
