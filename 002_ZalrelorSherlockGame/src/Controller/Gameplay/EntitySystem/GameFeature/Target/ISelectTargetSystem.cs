using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Target
{
    /// <summary>
    /// The system that DefaultSelectTargetSystem implements, as the factories return it.
    /// </summary>
    public interface ISelectTargetSystem : IExecuteSystem
    {
    }
}
