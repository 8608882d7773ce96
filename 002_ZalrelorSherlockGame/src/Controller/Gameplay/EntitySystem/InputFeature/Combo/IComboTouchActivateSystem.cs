using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.Combo
{
    /// <summary>
    /// The system that ComboTouchActivateSystem implements, as the factories return it.
    /// </summary>
    public interface IComboTouchActivateSystem : IReactiveSystem
    {
    }
}
