using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Casket
{
    /// <summary>
    /// The system that CancelCasketSelectTargetSystem implements, as the factories return it.
    /// </summary>
    public interface ICancelCasketSelectTargetSystem : IReactiveSystem
    {
    }
}
