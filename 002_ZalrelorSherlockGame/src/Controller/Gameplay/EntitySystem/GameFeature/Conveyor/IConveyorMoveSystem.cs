using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Conveyor
{
    /// <summary>
    /// The system that ConveyorMoveSystem implements, as the factories return it.
    /// </summary>
    public interface IConveyorMoveSystem : IReactiveSystem
    {
    }
}
