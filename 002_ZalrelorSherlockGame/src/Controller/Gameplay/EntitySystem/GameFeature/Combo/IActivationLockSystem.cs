using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Combo
{
    /// <summary>
    /// The system that ActivationLockSystem implements, as the factories return it.
    /// </summary>
    public interface IActivationLockSystem : IInitializeSystem, ITearDownSystem
    {
    }
}
