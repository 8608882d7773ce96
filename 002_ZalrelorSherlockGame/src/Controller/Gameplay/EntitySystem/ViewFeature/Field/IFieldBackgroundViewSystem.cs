using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Field
{
    /// <summary>
    /// The system that FieldBackgroundViewSystem implements, as the factories return it.
    /// </summary>
    public interface IFieldBackgroundViewSystem : IReactiveSystem, IInitializeSystem
    {
    }
}
