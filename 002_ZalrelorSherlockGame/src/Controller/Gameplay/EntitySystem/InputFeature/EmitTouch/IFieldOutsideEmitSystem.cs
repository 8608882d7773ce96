using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.EmitTouch
{
    /// <summary>
    /// The system that FieldOutsideEmitSystem implements, as the factories return it.
    /// </summary>
    public interface IFieldOutsideEmitSystem : IReactiveSystem, ICleanupSystem, ITearDownSystem
    {
    }
}
