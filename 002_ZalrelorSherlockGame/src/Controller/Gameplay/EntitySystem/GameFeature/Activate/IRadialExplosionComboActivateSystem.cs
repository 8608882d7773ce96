using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Activate
{
    /// <summary>
    /// The system that RadialExplosionSystem implements, as the factories return it.
    /// </summary>
    public interface IRadialExplosionComboActivateSystem : IReactiveSystem
    {
    }
}
