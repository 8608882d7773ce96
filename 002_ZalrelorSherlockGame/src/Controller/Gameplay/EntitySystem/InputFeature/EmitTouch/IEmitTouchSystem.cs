using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.EmitTouch
{
    /// <summary>
    /// The system that EmitTouchSystem implements, as the factories return it.
    /// </summary>
    public interface IEmitTouchSystem : IInitializeSystem, ITearDownSystem
    {
    }
}
