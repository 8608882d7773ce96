using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Position
{
    /// <summary>
    /// The system that RenderViewPositionSystem implements, as the factories return it.
    /// </summary>
    public interface IRenderViewPositionSystem : IReactiveSystem
    {
    }
}
