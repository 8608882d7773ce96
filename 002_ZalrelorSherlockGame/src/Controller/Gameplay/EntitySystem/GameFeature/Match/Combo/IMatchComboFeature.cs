using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Match.Combo
{
    /// <summary>
    /// The system that MatchComboFeature implements, as the factories return it.
    /// </summary>
    public interface IMatchComboFeature : IInitializeSystem, IExecuteSystem, ICleanupSystem, ITearDownSystem
    {
    }
}
