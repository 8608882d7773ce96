using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.EmitTouch
{
    /// <summary>
    /// The system that EmitDragSystem implements, as the factories return it.
    /// </summary>
    public interface IEmitDragSystem : IInitializeSystem, ICleanupSystem, ITearDownSystem
    {
    }
}
