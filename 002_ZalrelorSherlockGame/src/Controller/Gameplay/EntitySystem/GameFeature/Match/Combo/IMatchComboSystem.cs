using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Match.Combo
{
    /// <summary>
    /// The system that MatchComboSystem implements, as the factories return it.
    /// </summary>
    public interface IMatchComboSystem : IReactiveSystem, ICleanupSystem
    {
    }
}
