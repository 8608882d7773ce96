using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.Controller.Audio
{
    /// <summary>
    /// Owns the registered players and the sounds container, so disposing it ends all playback it
    /// manages.
    /// </summary>
    public interface IAudioManager : IDisposable
    {
        /// <summary>
        /// Объект, который содержит звуки.
        /// </summary>
        IGameObject soundsContainer { get; }

        /// <summary>
        /// Идет ли воспроизведение музыки. Воспроизведение не обязано быть незамьюченным.
        /// </summary>
        bool isPlayingMusic { get; }

        /// <summary>
        /// Идет ли воспроизводение звуков. Воспроизведение не обязано быть незамьюченным.
        /// </summary>
        bool isPlayingSounds { get; }

        /// <summary>
        /// Текущий активный плеер с музыкой.
        /// </summary>
        IAudioPlayer currentMusicPlayer { get; }

		/// <summary>
		/// Замьючена ли музыка.
		/// </summary>
		bool isMusicMuted { get; set; }

		/// <summary>
		/// Замьючены ли звуки.
		/// </summary>
		bool isSoundsMuted { get; set; }

        /// <summary>
        /// Громкость музыки в диапазоне значений 0-1.
        /// </summary>
        float musicVolume { get; set; }

        /// <summary>
        /// Громкость звуков в диапазоне значений 0-1.
        /// </summary>
        float soundsVolume { get; set; }

        /// <summary>
        /// Зарегистрировать плеер в менеджере.
        /// </summary>
        void RegisterPlayer([NotNull] IAudioPlayer audioPlayer, [NotNull, NotEmpty] string playerName);

        /// <summary>
        /// Убрать плеер из списка зарегистрированных.
        /// </summary>
        void UnregisterPlayer([NotNull] IAudioPlayer audioPlayer);
    }
}
