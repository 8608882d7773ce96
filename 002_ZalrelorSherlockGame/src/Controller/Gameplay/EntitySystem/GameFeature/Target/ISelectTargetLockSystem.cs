using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Target
{
    /// <summary>
    /// The system that SelectTargetLockSystem implements, as the factories return it.
    /// </summary>
    public interface ISelectTargetLockSystem : ITearDownSystem
    {
    }
}
