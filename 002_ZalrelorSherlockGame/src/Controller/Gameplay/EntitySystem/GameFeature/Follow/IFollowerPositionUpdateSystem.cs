using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Follow
{
    /// <summary>
    /// The system that FollowerPositionUpdateSystem implements, as the factories return it.
    /// </summary>
    public interface IFollowerPositionUpdateSystem : IReactiveSystem
    {
    }
}
