using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Follow
{
    /// <summary>
    /// The system that FollowerAttachSystem implements, as the factories return it.
    /// </summary>
    public interface IFollowerAttachSystem : IReactiveSystem
    {
    }
}
