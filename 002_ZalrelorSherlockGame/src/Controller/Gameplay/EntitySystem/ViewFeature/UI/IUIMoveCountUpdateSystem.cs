using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.UI
{
    /// <summary>
    /// The system that UIMoveCountUpdateSystem implements, as the factories return it.
    /// </summary>
    public interface IUIMoveCountUpdateSystem : IInitializeSystem, IExecuteSystem
    {
    }
}
