using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Activate
{
    /// <summary>
    /// The system that BonusMovesCancelActivationSystem implements, as the factories return it.
    /// </summary>
    public interface IBonusMovesCancelActivationSystem : IReactiveSystem
    {
    }
}
