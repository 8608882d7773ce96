using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.ChangePosition
{
    /// <summary>
    /// The system that ChangePositionSystem implements, as the factories return it.
    /// </summary>
    public interface IChangePositionSystem : IReactiveSystem
    {
    }
}
