using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Destroy
{
    /// <summary>
    /// The system that MatchCollectedEffectSystem implements, as the factories return it.
    /// </summary>
    public interface IMatchCollectedEffectSystem : IReactiveSystem
    {
    }
}
