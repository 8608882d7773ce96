using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Activate
{
    /// <summary>
    /// The system that ComboHitSystem implements, as the factories return it.
    /// </summary>
    public interface IComboHitSystem : IReactiveSystem
    {
    }
}
