using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Activate
{
    /// <summary>
    /// The system that BonusMovesAppearAnimationSystem implements, as the factories return it.
    /// </summary>
    public interface IBonusMovesAppearAnimationSystem : IReactiveSystem
    {
    }
}
