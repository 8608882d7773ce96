using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature
{
    /// <summary>
    /// The system that InitializeGameParamsSystem implements, as the factories return it.
    /// </summary>
    public interface IInitializeGameParamsSystem : IInitializeSystem
    {
    }
}
