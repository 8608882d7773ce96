using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Casket
{
    /// <summary>
    /// The system that ActivateCasketSystem implements, as the factories return it.
    /// </summary>
    public interface IActivateCasketSystem : IExecuteSystem
    {
    }
}
