using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Activate
{
    /// <summary>
    /// The system that BonusMovesAnimationSystem implements, as the factories return it.
    /// </summary>
    public interface IBonusMovesAnimationSystem : IReactiveSystem
    {
    }
}
