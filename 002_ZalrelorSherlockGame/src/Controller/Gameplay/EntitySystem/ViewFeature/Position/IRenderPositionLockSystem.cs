using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Position
{
    /// <summary>
    /// The system that RenderPositionLockSystem implements, as the factories return it.
    /// </summary>
    public interface IRenderPositionLockSystem : IInitializeSystem, ITearDownSystem
    {
    }
}
