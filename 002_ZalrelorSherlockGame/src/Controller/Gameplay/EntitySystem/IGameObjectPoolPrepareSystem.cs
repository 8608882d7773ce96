using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem
{
    /// <summary>
    /// The system that GameObjectPoolPrepareSystem implements, as the factories return it.
    /// </summary>
    public interface IGameObjectPoolPrepareSystem : IExecuteSystem
    {
    }
}
