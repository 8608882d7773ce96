using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Finish
{
    /// <summary>
    /// The system that ShowLevelCompletePopupSystem implements, as the factories return it.
    /// </summary>
    public interface IShowLevelCompletePopupSystem : IInitializeSystem, IExecuteSystem, ITearDownSystem
    {
    }
}
