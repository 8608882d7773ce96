/*
 * Turns an audio asset into an audio player that carries the asset's clip. On execute it asks the
 * resource controller for the clip. If the clip is not loaded yet, it runs a load task as a child
 * and continues in OnLoadComplete; otherwise it goes straight to SetResource. SetResource reuses
 * the audio manager's current music player when Music is requested and one exists, and otherwise
 * creates a new player through the player factory. Either way it assigns the clip and succeeds
 * with that player. Setup must run first, or CheckIsSetupCompletedOrFail fails the task.
 */
using System;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Model.Resources;
using JetBrains.Annotations;

using Zalrelor.Sherlock.Game.Controller.Localization.Generated;

namespace Zalrelor.Sherlock.Game.Controller.Audio
{
    public class CreateAudioPlayerTask : AudioTask<IAudioPlayer>
    {
        #region fields

        #region dependency

        private IResourceController _resourceController;

        private IUpdateManager _updateManager;

        private ITimeManager _timeManager;

        #endregion

        private IAudioAsset _asset;

        private AudioPlayerType _playerType;

        private IAudioPlayerFactory _audioPlayerFactory;

        #endregion

        #region ctor

        /// <summary>
        /// All five dependencies are required, and a null throws at construction.
        /// </summary>
        public CreateAudioPlayerTask(
           [NotNull] IAudioManager audioManager,
           [NotNull] IUpdateManager updateManager,
           [NotNull] ITimeManager timeManager,
           [NotNull] IResourceController resourceController,
           [NotNull] IAudioPlayerFactory audioPlayerFactory)
        {
            if (audioManager == null)
            {
                throw new ArgumentNullException(nameof(audioManager));
            }
            if (updateManager == null)
            {
                throw new ArgumentNullException(nameof(updateManager));
            }
            if (timeManager == null)
            {
                throw new ArgumentNullException(nameof(timeManager));
            }
            if (resourceController == null)
            {
                throw new ArgumentNullException(nameof(resourceController));
            }
            if (audioPlayerFactory == null)
            {
                throw new ArgumentNullException(nameof(audioPlayerFactory));
            }

            _audioManager = audioManager;
            _updateManager = updateManager;
            _timeManager = timeManager;
            _resourceController = resourceController;
            _audioPlayerFactory = audioPlayerFactory;
        }

        #endregion

        #region public

        public void Setup([NotNull] IAudioAsset asset, AudioPlayerType playerType)
        {
            if (asset == null)
            {
                throw new ArgumentNullException(nameof(asset));
            }

            _asset = asset;
            _playerType = playerType;

            SetupComplete();
        }

        #endregion

        protected override void DoExecute()
        {
            if (CheckIsSetupCompletedOrFail())
            {
                // A resource whose data is already non-null counts as loaded and is used without a
                // load.
                var resource = _resourceController.GetResource<IAudioClip>(_asset);
                if (resource.data == null)
                {
                    Trace("Loading " + _asset);
                    var task = _resourceController.CreateLoadResource<IAudioClip>(_asset);
                    // The load result arrives later in OnLoadComplete, so execution returns here
                    // without completing the task.
                    ExecuteChildTask(task, OnLoadComplete);
                }
                else
                {
                    SetResource(resource);
                }
            }
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _updateManager = null;
            _timeManager = null;
            _audioManager = null;
            _resourceController = null;
            _asset = null;
            _audioPlayerFactory = null;
        }

        #region private

        /// <summary>
        /// A load result that arrives after the task has left its working phase is ignored.
        /// </summary>
        private void OnLoadComplete(ITaskResult<ITask<IResource<IAudioClip>>, IResource<IAudioClip>> res)
        {
            if (!isWorkingPhase)
                return;

            if (res.error == null)
            {
                Trace("Loaded " + _asset);

                SetResource(res.data);
            }
            else
            {
                // A load error becomes this task's result through CompleteByChild.
                CompleteByChild(res);
            }
        }

        private void SetResource(IResource<IAudioClip> resource)
        {
            // A load can report no error and still leave the data null, so the clip is checked
            // again here and reported as LOAD_AUDIO_CLIP_FAILED.
            var clip = resource.data;
            if (clip == null)
            {
                FailWith(AudioErrorCode.LOAD_AUDIO_CLIP_FAILED, "Audio clip was not loaded", Lang.audioErrorLoadAudioClipFailedMsg);
                return;
            }

            IAudioPlayer player;

            // For Music, the single current player is reused, so the new clip replaces the old one
            // on that player and no second music player is made. Sound requests always get a new
            // player.
            if (_audioManager.currentMusicPlayer != null && _playerType == AudioPlayerType.Music)
            {
                Trace("Get current music player for " + _asset);

                player = _audioManager.currentMusicPlayer;
            }
            else
            {
                // An exception from the factory becomes a CREATE_AUDIO_PLAYER_FAILED failure
                // instead of escaping from the callback.
                try
                {
                    player = _audioPlayerFactory.CreateAudioPlayer(_updateManager, _timeManager, _playerType, _asset.name);
                }
                catch (Exception ex)
                {
                    FailWithException(AudioErrorCode.CREATE_AUDIO_PLAYER_FAILED, "Player for music with name " + _asset.name + " can't be playing", Lang.audioErrorStartPlayingMusicFailedMsg, ex);
                    return;
                }
            }

            // The clip is assigned to reused players as well, which is how a reused music player
            // switches to the new track.
            player.audioClip = clip;

            Succeed(player);
        }

        #endregion
    }
}
