using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster
{
    /// <summary>
    /// Marks the components of boosters that apply themselves when the game starts.
    /// </summary>
    public interface IPassiveBoosterComponent : IComponent
    {
    }
}
