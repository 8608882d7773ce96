using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Follow
{
    /// <summary>
    /// The system that FollowerViewDetachSystem implements, as the factories return it.
    /// </summary>
    public interface IFollowerViewDetachSystem : IReactiveSystem, ITearDownSystem
    {
    }
}
