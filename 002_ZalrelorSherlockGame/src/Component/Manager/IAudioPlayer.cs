using System;
using Zalrelor.Sherlock.Game.Controller.Audio;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.Manager
{
    /// <summary>Проигрыватель аудио.</summary>
    public interface IAudioPlayer : IDisposable
    {
        /// <summary>Событие завершение воспроизведения.</summary>
        event EventHandler PlayingCompleted;

        /// <summary>Тип проигрывателя.</summary>
        AudioPlayerType type { get; }

        /// <summary>Имя.</summary>
        string name { get; }
        
        /// <summary>Идентификатор.</summary>
        int id { get; }

        /// <summary>Как с фейдом?</summary>
        bool isWithFade { get; set; }

        /// <summary>Признак того что воспроизводится?</summary>
        bool isPlaying { get; }
        
        /// <summary>Признак того, что воспроизведение на паузе?</summary>
        bool isPausing { get;  }

        /// <summary>Зацикленное воспроизведение?</summary>
        bool isLooped { get; set; }

        #region Громкость

        /// <summary>Аудиоклип.</summary>
        IAudioClip audioClip { get; set; }

        /// <summary>Данный звук игнорирует выключатель звуковых эффектов.</summary>
        bool isMuted { get; set; }

        /// <summary>Громкость.</summary>
        float volume { get; set; }

        #endregion

        /// <summary>
        /// Возвращает аудиоисточник.
        /// </summary>
        /// <returns>Аудиоисточник.</returns>
        AudioSource GetAudioSource();

        /// <summary>
        /// Начинает воспроизведение.
        /// </summary>
        void Play();

        /// <summary>
        /// Ставит воспроизведение на паузу.
        /// </summary>
        void Pause();

        /// <summary>
        /// Возобновляет воспроизведение.
        /// </summary>
        void Resume();
        
        /// <summary>
        /// Останавливает воспроизведение.
        /// </summary>
        void Stop();

        /// <summary>
        /// Takes no arguments, so an implementation must read the current manager settings itself
        /// instead of receiving them. Nothing else in this interface pushes such changes, so a
        /// player created before a settings change keeps stale state until this is called.
        /// </summary>
        void ManagerSettingsChanged();
    }
}
