using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Shuffle
{
    /// <summary>
    /// The system that SwapInputClearSystem implements, as the factories return it.
    /// </summary>
    public interface ISwapInputClearSystem : IExecuteSystem
    {
    }
}
