using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Activate
{
    /// <summary>
    /// The system that BonusMovesActivationIntentSystem implements, as the factories return it.
    /// </summary>
    public interface IBonusMovesActivationIntentSystem : IReactiveSystem
    {
    }
}
