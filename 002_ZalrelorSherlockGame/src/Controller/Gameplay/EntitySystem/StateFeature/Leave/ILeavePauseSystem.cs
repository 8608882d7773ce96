using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Leave
{
    /// <summary>
    /// The system that LeavePauseSystem implements, as the factories return it.
    /// </summary>
    public interface ILeavePauseSystem : IExecuteSystem
    {
    }
}
