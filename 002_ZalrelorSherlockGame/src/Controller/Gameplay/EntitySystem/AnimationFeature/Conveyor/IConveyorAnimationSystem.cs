using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Conveyor
{
    /// <summary>
    /// The system that ConveyorAnimationSystem implements, as the factories return it.
    /// </summary>
    public interface IConveyorAnimationSystem : IReactiveSystem
    {
    }
}
