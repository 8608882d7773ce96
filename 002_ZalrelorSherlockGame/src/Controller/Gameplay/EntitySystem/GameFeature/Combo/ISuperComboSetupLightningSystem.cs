using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Combo
{
    /// <summary>
    /// The system that SuperComboSetupLightningSystem implements, as the factories return it.
    /// </summary>
    public interface ISuperComboSetupLightningSystem : IReactiveSystem
    {
    }
}
