using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Hint
{
    /// <summary>
    /// The system that HintAnimationIntentSystem implements, as the factories return it.
    /// </summary>
    public interface IHintAnimationIntentSystem : IReactiveSystem
    {
    }
}
