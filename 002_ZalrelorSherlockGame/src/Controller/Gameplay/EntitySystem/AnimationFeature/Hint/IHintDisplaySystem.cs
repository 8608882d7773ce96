using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Hint
{
    /// <summary>
    /// The system that HintDisplaySystem implements, as the factories return it.
    /// </summary>
    public interface IHintDisplaySystem : IReactiveSystem
    {
    }
}
