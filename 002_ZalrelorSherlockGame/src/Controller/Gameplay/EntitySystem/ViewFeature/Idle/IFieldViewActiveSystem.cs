using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Idle
{
    /// <summary>
    /// The system that FieldViewActiveSystem implements, as the factories return it.
    /// </summary>
    public interface IFieldViewActiveSystem : IInitializeSystem, ICleanupSystem, ITearDownSystem
    {
    }
}
