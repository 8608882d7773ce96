using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.SuperCombo
{
    /// <summary>
    /// The system that SuperComboActivateSystem implements, as the factories return it.
    /// </summary>
    public interface ISuperComboActivateSystem : IExecuteSystem
    {
    }
}
