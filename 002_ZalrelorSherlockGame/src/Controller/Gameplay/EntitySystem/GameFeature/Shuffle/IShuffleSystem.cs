using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Shuffle
{
    /// <summary>
    /// The system that ShuffleSystem implements, as the factories return it.
    /// </summary>
    public interface IShuffleSystem : IExecuteSystem
    {
    }
}
