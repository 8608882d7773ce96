using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Match.MatchByColor
{
    /// <summary>
    /// The system that MatchedRemoveSystem implements, as the factories return it.
    /// </summary>
    public interface IMatchedRemoveSystem : IExecuteSystem
    {
    }
}
