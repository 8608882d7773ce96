using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Appear
{
    /// <summary>
    /// The system that DefaultAnimationAppearSystem implements, as the factories return it.
    /// </summary>
    public interface IDefaultAnimationAppearSystem : IReactiveSystem
    {
    }
}
