using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Casket
{
    /// <summary>
    /// The system that CasketHealthLossHandleSystem implements, as the factories return it.
    /// </summary>
    public interface ICasketHealthLossHandleSystem : IReactiveSystem
    {
    }
}
