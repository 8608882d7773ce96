using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Conveyor
{
    /// <summary>
    /// The system that ConveyorStartSystem implements, as the factories return it.
    /// </summary>
    public interface IConveyorStartSystem : IReactiveSystem
    {
    }
}
