using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Activate
{
    /// <summary>
    /// The system that ApplyBonusMovesSystem implements, as the factories return it.
    /// </summary>
    public interface IApplyBonusMovesSystem : IReactiveSystem
    {
    }
}
