using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.SwapInput
{
    /// <summary>
    /// The system that DragSwapInputSystem implements, as the factories return it.
    /// </summary>
    public interface IDragSwapInputSystem : IReactiveSystem
    {
    }
}
