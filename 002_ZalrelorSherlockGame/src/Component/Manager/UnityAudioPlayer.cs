using System;
using System.Diagnostics.CodeAnalysis;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.Manager {
    /// <summary>
    /// Plays one AudioSource and, with fade on, crossfades track changes over about two seconds.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class UnityAudioPlayer : IAudioPlayer, IUpdatable {
        /// <summary>
        /// Длительность фейда (переключения музыки), милисекунды.
        /// </summary>
        private const int FADE_MILLISECONDS = 2000;

        /// <summary>
        /// Длительность таймаута обновлений при переключении музыки.
        /// </summary>
        private const int FADE_CHANGE_TIMEOUT_MILLISECONDS = 20;

        /// <summary>
        /// Unity-компонент.
        /// </summary>
        private AudioSource _audioSource;

        /// <summary>
        /// Менеджер аудио-плееров.
        /// </summary>
        private IAudioManager _audioManager;

        /// <summary>
        /// Менеджер обновлений.
        /// </summary>
        private IUpdateManager _updateManager;

        /// <summary>
        /// Менеджер времени.
        /// </summary>
        private ITimeManager _timeManager;

        /// <summary>
        /// Фабрика аудио-плееров.
        /// </summary>
        private IAudioPlayerFactory _audioPlayerFactory;

        /// <summary>
        /// Аудио-клип.
        /// </summary>
        private IAudioClip _audioClip;

        /// <summary>
        /// Тип аудио-плеера.
        /// </summary>
        private AudioPlayerType _type;

        /// <summary>
        /// Признак того, что аудио-плеер будет делать плавный переход между треками.
        /// </summary>
        private bool _isWithFade;

        /// <summary>
        /// Признак того, что аудио-плеер в данный момент переключается между треками (фейдится) и ему нужен update().
        /// </summary>
        private bool _waitForUpdateWhileFading;

        /// <summary>
        /// Признак того, что аудио-плеер играет и ему нужен update().
        /// </summary>
        private bool _waitForUpdateWhilePlaying;

        /// <summary>
        /// Громкость.
        /// </summary>
        private float _volume;

        /// <summary>
        /// Время крайнего измения громкости (при фейде), милисекунд.
        /// </summary>
        private long _fadeChangeTimeMilliseconds;

        /// <summary>
        /// Ставим мьют.
        /// </summary>
        private bool _muted;

        /// <summary>
        /// Признак того, что звук в паузе.
        /// </summary>
        private bool _paused;

        public UnityAudioPlayer([NotNull] IAudioManager audioManager, [NotNull] IUpdateManager updateManager,
            [NotNull] ITimeManager timeManager, [NotNull] IAudioPlayerFactory audioPlayerFactory,
            [NotNull] AudioSource audioSource, AudioPlayerType type) {
            if (audioManager == null) {
                throw new ArgumentNullException(nameof(audioManager));
            }

            if (updateManager == null) {
                throw new ArgumentNullException(nameof(updateManager));
            }

            if (timeManager == null) {
                throw new ArgumentNullException(nameof(timeManager));
            }

            if (audioPlayerFactory == null) {
                throw new ArgumentNullException(nameof(audioPlayerFactory));
            }

            if (audioSource == null) {
                throw new ArgumentNullException(nameof(audioSource));
            }

            _audioManager = audioManager;
            _updateManager = updateManager;
            _timeManager = timeManager;
            _audioSource = audioSource;
            _audioPlayerFactory = audioPlayerFactory;

            _type = type;

            // The source's starting volume becomes the player's own volume, before the global
            // volume is applied.
            _volume = audioSource.volume;

            // Applies the global mute and volume at once, so a fresh player obeys the audio
            // manager.
            ManagerSettingsChanged();
        }

        public event EventHandler PlayingCompleted;

        public AudioPlayerType type => _type;

        public string name => _audioSource.gameObject.name;
        public int id => _audioSource.gameObject.GetInstanceID();

        public bool isLooped {
            get => _audioSource.loop;
            set => _audioSource.loop = value;
        }

        public IAudioClip audioClip {
            get => _audioClip;
            set { SetAudioClip(value); }
        }

        public bool isMuted {
            get => _muted;
            set => SetMuted(value);
        }

        public bool isWithFade {
            get => _isWithFade;
            set => _isWithFade = value;
        }

        public float volume {
            get => _volume;
            set => SetVolume(value);
        }

        /// <summary>
        /// Получает признак того, что аудио-плеер играет (или он на паузе).
        /// </summary>
        public bool isPlaying => _audioSource.isPlaying || _paused;

        /// <summary>
        /// Получает признак того, что аудио-плеер находится в паузе.
        /// </summary>
        public bool isPausing => _paused;

        /// <summary>
        /// Получает Unity-компонент.
        /// </summary>
        public AudioSource GetAudioSource() {
            return _audioSource;
        }

        /// <summary>
        /// Запускает воспроизведение.
        /// </summary>
        public void Play() {
            _paused = false;

            // With fade on, play starts silent and the fade update raises the volume.
            if (_isWithFade && _audioSource.clip != null) // при фейде начинаем с нулевой громкости
            {
                SetInnerVolume(0f);
                RegisterForUpdate(false);
            }

            _audioSource.Play();

            RegisterForUpdate(true);
        }

        /// <summary>
        /// Останавливает воспроизведение.
        /// </summary>
        public void Pause() {
            _audioSource.Pause();
            _paused = true;
        }

        /// <summary>
        /// Возобновляет воспроизведение.
        /// </summary>
        public void Resume() {
            _audioSource.UnPause();
            _paused = false;
        }

        public void Stop() {
            // Stop drops the playing watch and any running fade; a pending clip is set at once.
            CancelUpdate(true);
            if (_waitForUpdateWhileFading) {
                CancelUpdate(false);
                _fadeChangeTimeMilliseconds = 0;
                if (_audioClip != null) {
                    _audioSource.clip = _audioClip.GetAudioClip();
                }

                SetInnerVolume(_volume);
            }

            _paused = false;

            _audioSource.Stop();
        }

        /// <summary>
        /// В случае если поменялись настройки аудио-менеджера
        /// требуется обновить настройки плеера.
        /// </summary>
        public void ManagerSettingsChanged() {
            if (_audioSource != null) {
                SetInnerMuted(_muted);
                SetInnerVolume(_volume);
            }
        }

        /// <summary>
        /// Реализация IUpdatable.
        /// </summary>
        public void Update() {
            // Two flags share one update subscription; the fade step runs before the end-of-track
            // check.
            if (!_waitForUpdateWhileFading && !_waitForUpdateWhilePlaying) {
                ULog.Warn($"Update() when audio player with name <{name}> is not wait for it.");
            } else {
                // если плавное переключение - сначала переключаем аудио с фейдом (снижаем громкость)
                // после снижения громкости до 0 подменяем аудио и возвращаем громкость
                if (_waitForUpdateWhileFading) {
                    if (_audioSource != null) {
                        SwitchWithFade();
                    } else {
                        CancelUpdate(false);
                    }
                }

                if (_waitForUpdateWhilePlaying) {
                    // A paused source also reports not playing, so a paused player is not treated
                    // as finished.
                    if (!_audioSource.isPlaying && !_paused) {
                        CancelUpdate(true);

                        // событие о том, что воспроизведение закончено
                        PlayingCompleted?.Invoke(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Реализация IDisposable.
        /// </summary>
        public void Dispose() {
            // The factory is told before the references are cleared.
            if (_audioSource != null && _audioPlayerFactory != null) {
                _audioSource.Stop();
                _audioPlayerFactory.AudioPlayerWillDispose(this);
            }

            if (_updateManager != null) {
                if (_waitForUpdateWhileFading || _waitForUpdateWhilePlaying) {
                    _updateManager.CancelUpdate(this);
                    _updateManager = null;
                }
            }

            _timeManager = null;

            _audioSource = null;
            _audioManager = null;
            _audioPlayerFactory = null;
            _audioClip = null;
            _fadeChangeTimeMilliseconds = 0;

            _waitForUpdateWhileFading = false;
            _waitForUpdateWhilePlaying = false;
            _isWithFade = false;

            _paused = false;
            
            _volume = 0f;
        }

        /// <summary>
        /// Занимается фейдом (переключением аудио), пока ждем update.
        /// </summary>
        private void SwitchWithFade() {
            if (!_waitForUpdateWhileFading) {
                return;
            }

            // The fade stops when there is no clip, fade is off, or the source volume is within
            // 0.0001 of the target.
            if (_audioClip == null ||
                !_isWithFade ||
                Math.Abs(_audioSource.volume - _volume * GetGlobalVolume()) < 0.0001) {
                CancelUpdate(false);
                SetVolume(_volume); // чтобы уж точно ставится точное значение

                _fadeChangeTimeMilliseconds = 0;
            } else {
                // если еще нет таймера, то запускаем
                if (_fadeChangeTimeMilliseconds == 0) {
                    _fadeChangeTimeMilliseconds = _timeManager.currentTimeMilliseconds;
                }

                var millisecondsLeft =
                    _timeManager.currentTimeMilliseconds
                    - _fadeChangeTimeMilliseconds;

                // Steps come at least 20 ms apart; the step is elapsed over 2000, e.g. 40 ms gives
                // 0.02.
                if (millisecondsLeft >= FADE_CHANGE_TIMEOUT_MILLISECONDS) {
                    var delta = millisecondsLeft / (float)FADE_MILLISECONDS;

                    var isCurrentClip = ReferenceEquals(_audioClip.GetAudioClip(), _audioSource.clip);
                    var globalVolume = GetGlobalVolume();
                    var currentVolume = globalVolume > 0f ? _audioSource.volume / globalVolume : 0f;

                    // The new clip fades in and the old one fades out.
                    var newVolume = isCurrentClip ? Math.Min(currentVolume + delta, _volume) : (currentVolume - delta);
                    SetInnerVolume(newVolume);

                    // Once the old clip is silent the new clip is swapped in and started, then the
                    // following steps raise its volume.
                    if (_audioSource.volume < 0.0001 &&
                        _volume > 0f &&
                        !isCurrentClip) {
                        // fade out is done
                        _audioSource.Stop();
                        _audioSource.clip = _audioClip.GetAudioClip();
                        _audioSource.Play();
                    }

                    // The step start moves up to now, so the next step measures only new time.
                    _fadeChangeTimeMilliseconds += millisecondsLeft;
                }
            }
        }

        /// <summary>
        /// Ставим mute и запоминаем про это.
        /// </summary>
        private void SetMuted(bool value) {
            SetInnerMuted(value);
            _muted = value;
        }

        /// <summary>
        /// Ставим mute.
        /// </summary>
        private void SetInnerMuted(bool value) {
            var globallyMuted = GetGloballyMuted();
            // The source is muted when this player or its global group is muted.
            _audioSource.mute = value || globallyMuted;
        }

        /// <summary>
        /// Получает признак того, что глобальный аудио-менеджер отключил звук.
        /// </summary>
        private bool GetGloballyMuted() {
            return type == AudioPlayerType.Music
                ? _audioManager.isMusicMuted
                : _audioManager.isSoundsMuted;
        }

        /// <summary>
        /// Получает громкость аудио-менеджера.
        /// </summary>
        private float GetGlobalVolume() {
            return type == AudioPlayerType.Music
                ? _audioManager.musicVolume
                : _audioManager.soundsVolume;
        }

        /// <summary>
        /// Ставим громкость и запоминаем про это.
        /// </summary>
        private void SetVolume(float value) {
            SetInnerVolume(value);
            _volume = value;
        }

        /// <summary>
        /// Ставим громкость.
        /// </summary>
        private void SetInnerVolume(float value) {
            var globalVolume = GetGlobalVolume();
            // The stored volume is scaled by the global volume for music or sounds.
            _audioSource.volume = value * globalVolume;
        }

        private void SetAudioClip(IAudioClip value) {
            _audioClip = value;

            // Without fade, or when clearing the clip, the source changes at once.
            if (!_isWithFade || value == null) {
                _audioSource.clip = _audioClip?.GetAudioClip();
            } else {
                // Dropping slightly below the current volume makes the fade treat it as a change
                // and begin fading out.
                var startVolumeForSwitch = 0.01f; // minimum volume for switch volume from fade out to fade in
                SetInnerVolume(_audioSource.volume - startVolumeForSwitch);

                RegisterForUpdate(false);
            }
        }

        /// <summary>
        /// Подписывает аудио-плеер на update.
        /// </summary>
        private void RegisterForUpdate(bool forPlaying) {
            // A single update subscription covers both flags; it registers only when the other
            // flag is not already set.
            if (forPlaying) {
                if (_waitForUpdateWhilePlaying) {
                    return;
                }

                _waitForUpdateWhilePlaying = true;
                if (!_waitForUpdateWhileFading) {
                    _updateManager.RegisterForUpdate(this);
                }
            } else {
                if (_waitForUpdateWhileFading) {
                    return;
                }

                _waitForUpdateWhileFading = true;
                if (!_waitForUpdateWhilePlaying) {
                    _updateManager.RegisterForUpdate(this);
                }
            }
        }

        /// <summary>
        /// Отписывает аудио-плеер от update.
        /// </summary>
        private void CancelUpdate(bool forPlaying) {
            if (forPlaying) {
                if (!_waitForUpdateWhilePlaying) {
                    return;
                }

                _waitForUpdateWhilePlaying = false;
            } else {
                if (!_waitForUpdateWhileFading) {
                    return;
                }

                _waitForUpdateWhileFading = false;
            }

            // The update is cancelled only when neither flag still needs it.
            if (!_waitForUpdateWhileFading && !_waitForUpdateWhilePlaying) {
                _updateManager?.CancelUpdate(this);
            }
        }
    }
}
