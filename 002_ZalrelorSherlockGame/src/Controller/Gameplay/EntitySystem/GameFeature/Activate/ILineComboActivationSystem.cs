using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Activate
{
    /// <summary>
    /// The system that LineComboActivationSystem implements, as the factories return it.
    /// </summary>
    public interface ILineComboActivationSystem : IReactiveSystem
    {
    }
}
