using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.SwapInput
{
    /// <summary>
    /// The system that SwapInputSystem implements, as the factories return it.
    /// </summary>
    public interface ISwapInputSystem : IReactiveSystem
    {
    }
}
