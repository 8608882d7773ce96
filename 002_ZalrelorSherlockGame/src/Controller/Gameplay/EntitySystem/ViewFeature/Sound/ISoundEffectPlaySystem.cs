using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Sound
{
    /// <summary>
    /// The system that SoundEffectPlaySystem implements, as the factories return it.
    /// </summary>
    public interface ISoundEffectPlaySystem : IReactiveSystem, ITearDownSystem
    {
    }
}
