using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Booster
{
    /// <summary>
    /// Marks the components that apply a booster to an element.
    /// </summary>
    public interface IApplyBoosterComponent : IComponent
    {
    }
}
