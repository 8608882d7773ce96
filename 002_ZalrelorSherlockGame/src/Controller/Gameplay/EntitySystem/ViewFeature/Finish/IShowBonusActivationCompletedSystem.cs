using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Finish
{
    /// <summary>
    /// The system that ShowBonusActivationCompletedSystem implements, as the factories return it.
    /// </summary>
    public interface IShowBonusActivationCompletedSystem : IReactiveSystem, ITearDownSystem
    {
    }
}
