using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Combo
{
    /// <summary>
    /// The system that ComboSwapActivateSystem implements, as the factories return it.
    /// </summary>
    public interface IComboSwapActivateSystem : IExecuteSystem
    {
    }
}
