using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Activate
{
    /// <summary>
    /// The system that BonusMoveSpendSystem implements, as the factories return it.
    /// </summary>
    public interface IBonusMoveSpendSystem : IReactiveSystem
    {
    }
}
