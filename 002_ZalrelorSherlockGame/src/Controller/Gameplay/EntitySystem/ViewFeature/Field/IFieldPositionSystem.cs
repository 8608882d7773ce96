using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Field
{
    /// <summary>
    /// The system that FieldPositionSystem implements, as the factories return it.
    /// </summary>
    public interface IFieldPositionSystem : IReactiveSystem, IInitializeSystem
    {
    }
}
