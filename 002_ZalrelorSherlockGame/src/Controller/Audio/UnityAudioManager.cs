/*
 * Tracks the registered audio players and the global music and sound settings. Players register
 * under a name. At most one music player is held, and registering a new one disposes the previous
 * one, while sound players collect in a list created on first use. Mute and volume are stored per
 * category, and each change is pushed to that category's registered players through
 * ManagerSettingsChanged. The playing-state properties ask the registered players on every read,
 * and dispose disposes every player still registered.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.View;

namespace Zalrelor.Sherlock.Game.Controller.Audio
{
    public class UnityAudioManager : DisposableEntityBehaviour, IAudioManager
    {
        #region consts

        public const string AUDIO_SOURCE_EMPTY_NAME = "Empty";

        public const string AUDIO_SOURCE_MUSIC_NAME = "Music";

        public const string AUDIO_SOURCE_SOUND_NAME = "Sound";

        #endregion

        #region fields

        /// <summary>
        /// Created lazily on the first read of soundsContainer.
        /// </summary>
        private IGameObject _soundsContainer;

        private IAudioPlayer _playingMusic;

        private IList<IAudioPlayer> _playingSounds;

        /// <summary>
        /// Both volumes start at 1 and are stored exactly as set, with no clamping.
        /// </summary>
        private float _musicVolume = 1.0f;

        private float _soundsVolume = 1.0f;

        private bool _isMusicMuted;

        private bool _isSoundsMuted;

        #endregion

        #region public

        #region properties

        /// <summary>
        /// CreateAudioPlayerTask reuses this player for Music requests whenever it is not null.
        /// </summary>
        public IAudioPlayer currentMusicPlayer { get { return _playingMusic; } }

        public bool isPlayingMusic { get { return CheckIfPlayingMusic(); } }

        public bool isPlayingSounds { get { return CheckIfPlayingSounds(); } }

        /// <summary>
        /// The first read creates a GameObject named "Audio", parents it to this manager's
        /// transform and wraps it. Later reads return the same wrapper.
        /// </summary>
        public IGameObject soundsContainer
        {
            get
            {
                if (_soundsContainer == null)
                {
                    var go = new GameObject("Audio");
                    go.transform.SetParent(transform);
                    _soundsContainer = new UnityGameObject(go);
                }

                return _soundsContainer;
            }
        }

        /// <summary>
        /// The setter goes through SetMuted so the current music player is notified; the getter
        /// only returns the stored flag.
        /// </summary>
        public bool isMusicMuted
        {
            get
            {
                return _isMusicMuted;
            }
            set
            {
                SetMuted(AudioPlayerType.Music, value);
            }
        }

        public bool isSoundsMuted
        {
            get
            {
                return _isSoundsMuted;
            }
            set
            {
                SetMuted(AudioPlayerType.Sound, value);
            }
        }

        public float musicVolume
        {
            get { return _musicVolume; }
            set { SetVolume(AudioPlayerType.Music, value); }
        }

        public float soundsVolume
        {
            get { return _soundsVolume; }
            set { SetVolume(AudioPlayerType.Sound, value); }
        }

        #endregion

        #endregion

        #region IAudioManager

        /// <summary>
        /// The player must expose a non-null audio source. Its GameObject is renamed with a
        /// category prefix plus playerName, for example "Sound: click" for a sound player
        /// registered as "click".
        /// </summary>
        public void RegisterPlayer(IAudioPlayer audioPlayer, string playerName)
        {
            if (audioPlayer == null)
            {
                throw new ArgumentNullException(nameof(audioPlayer));
            }

            if (string.IsNullOrEmpty(playerName))
            {
                throw new ArgumentNullOrEmptyException(nameof(playerName), playerName);
            }

            var source = audioPlayer.GetAudioSource();
            if (source == null)
            {
                throw new ArgumentException("audioPlayermust contains not null audio source");
            }

            if (audioPlayer.type == AudioPlayerType.Music)
            {
                source.gameObject.name = "Music: " + playerName;

                // Only one music player is kept: any previous one is disposed before it is
                // replaced.
                if (_playingMusic != null)
                {
                    _playingMusic.Dispose();
                }
                _playingMusic = audioPlayer;
            }
            else
            {
                source.gameObject.name = "Sound: " + playerName;

                if (_playingSounds == null)
                {
                    _playingSounds = new List<IAudioPlayer>();
                }
                _playingSounds.Add(audioPlayer);
            }
        }

        /// <summary>
        /// Sound players are matched by id, and only the first match is removed. An id that is not
        /// found removes nothing and does not throw. A null or empty list throws.
        /// </summary>
        public void UnregisterPlayer(IAudioPlayer audioPlayer)
        {
            if (audioPlayer == null)
            {
                throw new ArgumentNullException(nameof(audioPlayer));
            }

            if (audioPlayer.type == AudioPlayerType.Sound)
            {
                if (_playingSounds == null || _playingSounds.Count == 0)
                {
                    throw new ArgumentException(nameof(audioPlayer));
                }

                for (int i = 0, len = _playingSounds.Count; i < len; i++)
                {
                    if (_playingSounds[i].id == audioPlayer.id)
                    {
                        _playingSounds.RemoveAt(i);
                        break;
                    }
                }
            }
            else
            {
                // For any player that is not a Sound, the current music player is cleared without
                // comparing it to the argument. If no music player is set, this throws.
                if (_playingMusic != null)
                {
                    _playingMusic = null;
                }
                else
                {
                    throw new ArgumentException(nameof(audioPlayer));
                }
            }
        }

        #endregion

        #region protected

        /// <summary>
        /// Players are disposed before their references are dropped. The list is then cleared and
        /// set to null, so a later registration starts a new list.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _playingMusic?.Dispose();
            _playingMusic = null;

            if (_playingSounds != null)
            {
                for (int i = 0, len = _playingSounds.Count; i < len; i++)
                {
                    _playingSounds[i].Dispose();
                }

                _playingSounds.Clear();
                _playingSounds = null;
            }
        }

        #endregion

        #region private

        /// <summary>
        /// The flag is stored before any player is notified. For Sound, every registered sound
        /// player is notified in list order.
        /// </summary>
        private void SetMuted(AudioPlayerType type, bool muted)
        {
            if (type == AudioPlayerType.Music)
            {
                _isMusicMuted = muted;

                if (_playingMusic != null)
                {
                    _playingMusic.ManagerSettingsChanged();
                }
            }
            else
            {
                _isSoundsMuted = muted;

                if (_playingSounds != null && _playingSounds.Count > 0)
                {
                    for (int i = 0, len = _playingSounds.Count; i < len; i++)
                    {
                        _playingSounds[i].ManagerSettingsChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as SetMuted. For example, setting musicVolume to 0.5 stores 0.5
        /// and notifies only the current music player.
        /// </summary>
        private void SetVolume(AudioPlayerType type, float volume)
        {
            if (type == AudioPlayerType.Music)
            {
                _musicVolume = volume;

                if (_playingMusic != null)
                {
                    _playingMusic.ManagerSettingsChanged();
                }
            }
            else
            {
                _soundsVolume = volume;

                if (_playingSounds != null && _playingSounds.Count > 0)
                {
                    for (int i = 0, len = _playingSounds.Count; i < len; i++)
                    {
                        _playingSounds[i].ManagerSettingsChanged();
                    }
                }
            }
        }

        private bool CheckIfPlayingMusic()
        {
            return _playingMusic != null && _playingMusic.isPlaying;
        }

        /// <summary>
        /// Returns true as soon as one registered sound player reports isPlaying, and false for a
        /// null or empty list.
        /// </summary>
        private bool CheckIfPlayingSounds()
        {
            if (_playingSounds == null || _playingSounds.Count == 0)
            {
                return false;
            }

            for (int i = 0, len = _playingSounds.Count; i < len; i++)
            {
                if (_playingSounds[i].isPlaying)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion
    }
}
