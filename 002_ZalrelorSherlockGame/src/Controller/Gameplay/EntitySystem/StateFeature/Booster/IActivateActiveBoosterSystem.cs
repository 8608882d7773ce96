using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Booster
{
    /// <summary>
    /// The system that ActivateActiveBoosterSystem implements, as the factories return it.
    /// </summary>
    public interface IActivateActiveBoosterSystem : ISystem, IActivateBooster
    {
    }
}
