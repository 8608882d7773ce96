using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.GameState
{
    /// <summary>
    /// The system that TutorialLockSystem implements, as the factories return it.
    /// </summary>
    public interface ITutorialLockSystem : IInitializeSystem, ITearDownSystem
    {
    }
}
