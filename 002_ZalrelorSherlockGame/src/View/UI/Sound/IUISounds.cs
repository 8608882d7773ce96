using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Sound
{
    /// <summary>
    /// Интерфейс View для воспроизведения аудио эффектов по источникам (AudioSource) для UI
    /// </summary>
    public interface IUISounds : IDisposableEntityBehaviour
    {
        /// <summary>
        /// Устанавливает аудио контроллер
        /// </summary>
        /// <param name="audioController">Аудио контроллер</param>
        void SetAudioController([CanBeNull] IAudioController audioController);

        /// <summary>
        /// Запускает воспроизведение аудио эффекта
        /// </summary>
        /// <param name="effect">Аудио эффект</param>
        void Play(SoundEffect effect);
    }
}
