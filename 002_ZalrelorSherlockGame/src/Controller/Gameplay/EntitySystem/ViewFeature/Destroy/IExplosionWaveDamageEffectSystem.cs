using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Destroy
{
    /// <summary>
    /// The system that ExplosionWaveDamageEffectSystem implements, as the factories return it.
    /// </summary>
    public interface IExplosionWaveDamageEffectSystem : IReactiveSystem
    {
    }
}
