using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.SwapInput
{
    /// <summary>
    /// The system that SwapInputVerifySystem implements, as the factories return it.
    /// </summary>
    public interface ISwapInputVerifySystem : IExecuteSystem
    {
    }
}
