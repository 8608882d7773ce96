using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Tween
{
    /// <summary>
    /// The system that AnimationUpdateSystem implements, as the factories return it.
    /// </summary>
    public interface IAnimationUpdateSystem : IExecuteSystem
    {
    }
}
