using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Conveyor
{
    /// <summary>
    /// The system that ConveyorStopLockSystem implements, as the factories return it.
    /// </summary>
    public interface IConveyorStopLockSystem : IInitializeSystem, ITearDownSystem
    {
    }
}
