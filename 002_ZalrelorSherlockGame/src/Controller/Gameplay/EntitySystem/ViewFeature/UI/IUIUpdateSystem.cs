using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.UI
{
    /// <summary>
    /// The system that UIUpdateSystem implements, as the factories return it.
    /// </summary>
    public interface IUIUpdateSystem : IInitializeSystem, ITearDownSystem
    {
    }
}
