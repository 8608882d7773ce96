using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Conveyor
{
    /// <summary>
    /// The system that SetupConveyorViewSystem implements, as the factories return it.
    /// </summary>
    public interface ISetupConveyorViewSystem : IReactiveSystem
    {
    }
}
