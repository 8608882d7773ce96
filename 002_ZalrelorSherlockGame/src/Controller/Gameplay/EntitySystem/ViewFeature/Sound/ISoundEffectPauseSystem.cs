using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Sound
{
    /// <summary>
    /// The system that SoundEffectPauseSystem implements, as the factories return it.
    /// </summary>
    public interface ISoundEffectPauseSystem : IInitializeSystem, ITearDownSystem
    {
    }
}
