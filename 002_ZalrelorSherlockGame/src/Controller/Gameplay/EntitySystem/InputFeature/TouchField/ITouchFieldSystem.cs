using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.TouchField
{
    /// <summary>
    /// The system that TouchFieldSystem implements, as the factories return it.
    /// </summary>
    public interface ITouchFieldSystem : IReactiveSystem
    {
    }
}
