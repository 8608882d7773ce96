using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.View;

namespace Zalrelor.Sherlock.Game.Component.Gameplay.Elements
{
    /// <summary>
    /// Связка: анимация-звуковой эффект.
    /// </summary>
    public interface IAnimationToSoundEffectCoupling : IDisposableEntityBehaviour
    {
        /// <summary>Идентификатор анимации.</summary>
        AnimationId animationId { get; }

        /// <summary>Звуковой эффект.</summary>
        SoundEffect soundEffect { get; }

        /// <summary>Параметры воспроизведения звукового эффекта.</summary>
        SoundEffectParams soundEffectParams { get; }
    }
}
