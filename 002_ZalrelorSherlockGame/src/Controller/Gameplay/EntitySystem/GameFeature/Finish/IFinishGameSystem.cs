using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish
{
    /// <summary>
    /// The system that FinishGameSystem implements, as the factories return it.
    /// </summary>
    public interface IFinishGameSystem : IExecuteSystem
    {
    }
}
