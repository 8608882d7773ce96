/*
 * Routes the game's audio requests. Setup stores the collaborators, subscribes to local settings
 * and copies the music and sound enabled flags into the audio manager as muted flags. Play and
 * stop calls check that Setup ran, then either run a task built by the audio task factory or act
 * on the manager's current music player. The synchronous CreateAudioPlayer overload builds Unity
 * audio players on AudioSource objects that are taken from a pool or newly created, and registers
 * them with the manager by name. AudioPlayerWillDispose unregisters a player and returns its
 * source to the pool, and disposing the controller destroys the game objects of every pooled
 * source.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Settings;
using Zalrelor.Sherlock.Game.Model.Settings;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Task;
using UnityEngine;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.Controller.Diagnostic;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;

namespace Zalrelor.Sherlock.Game.Controller.Audio
{
    public class AudioController : Controller, IAudioController, IAudioPlayerFactory
    {
        private IObjectManager _objectManager;
        private ISettingsController _settingsController;
        private IAudioTaskFactory _taskFactory;
        private IAudioManager _audioManager;

        /// <summary>
        /// Kept so that DoManagedDispose can unsubscribe from the same settings object that Setup
        /// subscribed to.
        /// </summary>
        private ILocalSettings _settings;
        private ITask<object> _changePlayingMusicStateTask;

        /// <summary>
        /// Holds the AudioSource components of disposed players for reuse. It is created on the
        /// first return to the pool, and on dispose each entry's game object is destroyed.
        /// </summary>
        private IList<AudioSource> _soundsPool;

        public bool isPlayingMusic { get { return _audioManager.isPlayingMusic; } }

        protected override LogSection defaultLogSection
        {
            get
            {
                return LogSection.Audio;
            }
        }

        /// <summary>
        /// All four dependencies are required. An ArgumentException naming settingsController is
        /// thrown when that controller has no local settings. The fields are assigned before
        /// UpdateManager because UpdateManager writes to _audioManager.
        /// </summary>
        public void Setup(ISettingsController settingsController,
                          IAudioManager audioManager,
                          IObjectManager objectManager,
                          IAudioTaskFactory taskFactory)
        {
            if (settingsController == null)
                throw new ArgumentNullException(nameof(settingsController));
            if (audioManager == null)
                throw new ArgumentNullException(nameof(audioManager));
            if (objectManager == null)
                throw new ArgumentNullException(nameof(objectManager));
            if (taskFactory == null)
                throw new System.ArgumentNullException(nameof(taskFactory));

            _settingsController = settingsController;
            _audioManager = audioManager;
            _objectManager = objectManager;
            _taskFactory = taskFactory;

            var localSettings = _settingsController.localSettings;
            if (localSettings == null)
                throw new ArgumentException("localSettings is null", nameof(settingsController));

            _settings = localSettings;
            // The subscription only reports later changes, so UpdateManager is called right after
            // it to apply the current values.
            _settings.PropertyChanged += OnSettingsPropertyChange;

            UpdateManager();

            // The other public methods call CheckIsSetupCompleted and depend on this being
            // reached.
            SetupComplete();
        }

        public void StartSoundtrack(bool isLocation)
        {
            CheckIsSetupCompleted();

            // Runs the task from CreateStartSoundtrack here instead of handing it back to the
            // caller.
            this.ExecuteTask<object>(CreateStartSoundtrack(isLocation));
        }

        public void PlaySoundEffect(SoundEffect soundEffect)
        {
            CheckIsSetupCompleted();

            this.ExecuteTask<object>(CreatePlaySoundEffect(soundEffect));
        }

        public void RestartSoundtrackIfExist()
        {
            CheckIsSetupCompleted();

            // Does nothing when no music player is current.
            _audioManager.currentMusicPlayer?.Play();
        }

        public void StopSoundtrack()
        {
            CheckIsSetupCompleted();

            _audioManager.currentMusicPlayer?.Stop();
        }

        public ITask<object> CreateStartSoundtrack(bool playLocationSoundtrack)
        {
            CheckIsSetupCompleted();

            return _taskFactory.CreateStartSoundtrack(playLocationSoundtrack);
        }

        public ITask<object> CreatePlaySoundEffect(SoundEffect soundEffect)
        {
            CheckIsSetupCompleted();

            return _taskFactory.CreatePlaySoundEffect(soundEffect);
        }

        /// <summary>
        /// Task overload: the factory builds the player. The overload below builds it directly.
        /// </summary>
        public ITask<IAudioPlayer> CreateAudioPlayer(IAudioAsset audioAsset, AudioPlayerType playerType)
        {
            CheckIsSetupCompleted();

            return _taskFactory.CreateAudioPlayer(audioAsset, playerType);
        }

        /// <summary>
        /// This overload does not call CheckIsSetupCompleted, but it reads _audioManager, so Setup
        /// must already have run.
        /// </summary>
        public IAudioPlayer CreateAudioPlayer(
            IUpdateManager updateManager, ITimeManager timeManager,
            AudioPlayerType type, string playerName)
        {
            if (updateManager == null)
                throw new ArgumentNullException(nameof(updateManager));
            if (timeManager == null)
                throw new ArgumentNullException(nameof(timeManager));
            // The name must be non-empty because the player is registered under it.
            if (string.IsNullOrEmpty(playerName))
                throw new ArgumentNullOrEmptyException(nameof(playerName), playerName);

            var source = GetFromPoolOrCreateAudioSource();
            // Only music players loop. Sound players are set to play once.
            CustomizeAudioSource(source, type, loop: type == AudioPlayerType.Music);

            // The player receives this controller along with the prepared source and its type.
            var player = new UnityAudioPlayer(_audioManager, updateManager, timeManager, this, source, type);

            _audioManager.RegisterPlayer(player, playerName);

            return player;
        }

        /// <summary>
        /// The player is unregistered first so the manager stops tracking it. Then it is stopped,
        /// its clip is cleared and its source goes back to the pool.
        /// </summary>
        public void AudioPlayerWillDispose(IAudioPlayer audioPlayer)
        {
            _audioManager.UnregisterPlayer(audioPlayer);

            StopPlayingAndPushToPool(audioPlayer);
        }

        #region IDisposable members
        /// <summary>
        /// Unsubscribing comes first, so a settings change can no longer reach UpdateManager once
        /// _audioManager is cleared at the end.
        /// </summary>
        protected override void DoManagedDispose()
        {
            if (_settings != null)
            {
                _settings.PropertyChanged -= OnSettingsPropertyChange;
                _settings = null;
            }

            if (_changePlayingMusicStateTask != null)
            {
                var task = _changePlayingMusicStateTask;
                _changePlayingMusicStateTask = null;

                task.Interrupt();
            }

            if (_soundsPool != null)
            {
                // iMax caches the count. Each pooled source's whole game object is destroyed
                // through the object manager before the list is cleared.
                for (int i = 0, iMax = _soundsPool.Count; i < iMax; i++)
                {
                    _objectManager.Destroy(_soundsPool[i].gameObject);
                }
                _soundsPool.Clear();
                _soundsPool = null;
            }

            _settingsController = null;
            _taskFactory = null;
            _audioManager = null; _objectManager = null;
        }
        #endregion

        #region Settings
        private void OnSettingsPropertyChange(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            // Only changes to the music or sound enabled flags refresh the manager. Other settings
            // changes are ignored.
            if (eventArgs.Has(nameof(_settings.isMusicEnabled), nameof(_settings.isSoundEnabled)))
            {
                UpdateManager();
            }
        }

        /// <summary>
        /// Inverts the enabled flags into muted flags: isMusicEnabled false makes isMusicMuted
        /// true. When _settings is null, as it is after dispose, nothing is written.
        /// </summary>
        private void UpdateManager()
        {
            if (_settings != null)
            {
                _audioManager.isMusicMuted = !_settings.isMusicEnabled;
                _audioManager.isSoundsMuted = !_settings.isSoundEnabled;
            }
        }
        #endregion

        private AudioSource GetFromPoolOrCreateAudioSource()
        {
            // Reuses a pooled source when Pop yields one. Otherwise a new source is built below.
            var audioSource = _soundsPool.Pop();
            if (audioSource == null)
            {
                // A new source lives on its own game object named "Empty", parented under the
                // manager's sounds container.
                var go = new GameObject("Empty");
                go.transform.SetParent(_audioManager.soundsContainer.GetGameObject().transform);
                audioSource = go.AddComponent<AudioSource>();
            }

            return audioSource;
        }


        private void StopPlayingAndPushToPool(IAudioPlayer player)
        {
            player.Stop();
            player.audioClip = null;

            var audioSource = player.GetAudioSource();

            // Resets the name to "Empty" so a pooled source looks the same as a freshly created
            // one.
            audioSource.gameObject.name = "Empty";

            // The pool is created here, the first time a player is returned.
            if (_soundsPool == null)
                _soundsPool = new List<AudioSource>();
            _soundsPool.Add(audioSource);
        }
        private void CustomizeAudioSource(
            AudioSource source, AudioPlayerType type, bool loop = false)
        {
            // Volume comes from the manager's music or sounds volume according to type. Other
            // types keep the source's current volume.
            switch (type)
            {
                case AudioPlayerType.Music:
                    source.volume = _audioManager.musicVolume;
                    source.mute = _audioManager.isMusicMuted;
                    break;
                case AudioPlayerType.Sound:
                    source.volume = _audioManager.soundsVolume;
                    source.mute = _audioManager.isSoundsMuted;
                    break;
            }

            source.loop = loop;
            // playOnAwake false keeps the source from starting by itself. In Unity, priority 0 is
            // the highest, and ignoreListenerPause keeps the source playing while
            // AudioListener.pause is set.
            source.playOnAwake = false;
            source.priority = 0;
            source.mute = false;
            source.ignoreListenerPause = true;
        }
    }
}
