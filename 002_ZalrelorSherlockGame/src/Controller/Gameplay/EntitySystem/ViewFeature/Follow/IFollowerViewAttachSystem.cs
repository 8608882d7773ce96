using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Follow
{
    /// <summary>
    /// The system that FollowerViewAttachSystem implements, as the factories return it.
    /// </summary>
    public interface IFollowerViewAttachSystem : IReactiveSystem
    {
    }
}
