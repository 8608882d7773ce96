using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Shuffle
{
    /// <summary>
    /// The system that ShuffleAnimationSystem implements, as the factories return it.
    /// </summary>
    public interface IShuffleAnimationSystem : IExecuteSystem
    {
    }
}
