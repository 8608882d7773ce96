using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Hint
{
    /// <summary>
    /// The system that HintHideSystem implements, as the factories return it.
    /// </summary>
    public interface IHintHideSystem : IExecuteSystem
    {
    }
}
