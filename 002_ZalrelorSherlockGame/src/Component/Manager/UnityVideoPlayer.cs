/*
 * Adapts a Unity VideoPlayer to the IVideoPlayer interface. The constructor hooks the player's
 * prepare-completed, loop-point and error events. Each event is forwarded to its own invocation
 * list, whose callbacks receive this wrapper rather than the Unity player. A list is created only
 * on the first registration, so an event whose list does not exist does nothing. Dispose tears
 * down the three lists, then unhooks the events and drops the player.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zalrelor.Sherlock.Game.View.Camera;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Callback;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using UnityEngine;
using UnityEngine.Video;

namespace Zalrelor.Sherlock.Game.Component.Manager
{
    [ExcludeFromCodeCoverage]
    public class UnityVideoPlayer : Disposable, IVideoPlayer
    {
        private VideoPlayer _videoPlayer;

        private InvocationList<Action<IVideoPlayer>> _prepareCallbackList;
        /// <summary>
        /// Holds the loop-point-reached handlers despite its name; OnLoopPointReached invokes it.
        /// </summary>
        private InvocationList<Action<IVideoPlayer>> _playCallbackList;
        /// <summary>
        /// Handlers in this list also receive the error text reported by the Unity player.
        /// </summary>
        private InvocationList<Action<IVideoPlayer, string>> _errorCallbackList;

        private ICameraDisplay _camera;

        public UnityVideoPlayer([NotNull] VideoPlayer videoPlayer)
        {
            if (videoPlayer == null)
            {
                throw new ArgumentNullException(nameof(videoPlayer));
            }

            _videoPlayer = videoPlayer;
            SubcribePlayerEvents();
        }

        public string name => _videoPlayer.name;
        /// <summary>
        /// The Unity instance ID of the wrapped player; it is stable per object, so it can serve as
        /// a lookup key.
        /// </summary>
        public int id => _videoPlayer.GetInstanceID();

        public bool isPrepared => _videoPlayer.isPrepared;

        public ICameraDisplay camera
        {
            get => _camera;
            set
            {
                // Setting null also clears the Unity target camera, because the null-conditional
                // yields null.
                _camera = value;
                _videoPlayer.targetCamera = _camera?.GetCamera();
            }
        }

        public VideoPlayer GetVideoPlayer()
        {
            return _videoPlayer;
        }

        /// <summary>
        /// Sets the source, then starts preparation. Completion or failure arrives later through
        /// the prepare or error callbacks, not as a return value.
        /// </summary>
        public void Prepare(string uri)
        {
            _videoPlayer.url = uri;
            _videoPlayer.Prepare();
        }

        public void Play()
        {
            _videoPlayer.Play();
        }

        public void Pause()
        {
            _videoPlayer.Pause();
        }

        public void Stop()
        {
            _videoPlayer.Stop();
        }

        public void AddPrepareCompleteCallback(Action<IVideoPlayer> value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            // Created lazily, so a player that nobody listens to allocates no list.
            if (_prepareCallbackList == null)
            {
                _prepareCallbackList = new InvocationList<Action<IVideoPlayer>>();
            }

            _prepareCallbackList.Add(value);
        }

        public void RemovePrepareCompleteCallback(Action<IVideoPlayer> value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            // Removing before any Add does nothing, because the list is still null.
            _prepareCallbackList?.Remove(value);
        }



        public void AddLoopPointReachedHandler(Action<IVideoPlayer> value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            if (_playCallbackList == null)
            {
                _playCallbackList = new InvocationList<Action<IVideoPlayer>>();
            }

            _playCallbackList.Add(value);
        }

        public void RemoveLoopPointReachedHandler(Action<IVideoPlayer> value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            _playCallbackList?.Remove(value);
        }

        public void AddErrorReceivedHandler(Action<IVideoPlayer, string> value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            if (_errorCallbackList == null)
            {
                _errorCallbackList = new InvocationList<Action<IVideoPlayer, string>>();
            }

            _errorCallbackList.Add(value);
        }

        public void RemoveErrorReceivedHandler(Action<IVideoPlayer, string> value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            _errorCallbackList?.Remove(value);
        }

        protected override void DoManagedDispose()
        {
            _prepareCallbackList?.Dispose();
            _prepareCallbackList = null;

            _playCallbackList?.Dispose();
            _playCallbackList = null;

            _errorCallbackList?.Dispose();
            _errorCallbackList = null;

            // Unhooking needs the player, so it must run before the field is cleared.
            UnsubscribePlayerEvents();
            _videoPlayer = null;
        }

        /// <summary>
        /// Called once from the constructor. Each handler added here is removed in
        /// UnsubscribePlayerEvents, and the two methods must stay in step.
        /// </summary>
        private void SubcribePlayerEvents()
        {
            _videoPlayer.prepareCompleted += OnPrepareCompete;
            _videoPlayer.loopPointReached += OnLoopPointReached;
            _videoPlayer.errorReceived += OnErrorReceived;
        }

        private void UnsubscribePlayerEvents()
        {
            _videoPlayer.prepareCompleted -= OnPrepareCompete;
            _videoPlayer.loopPointReached -= OnLoopPointReached;
            _videoPlayer.errorReceived -= OnErrorReceived;
        }

        /// <summary>
        /// Invokes the list when present, so a prepare event with no listener ever added does
        /// nothing.
        /// </summary>
        private void OnPrepareCompete(VideoPlayer videoPlayer)
        {
            _prepareCallbackList?.Invoke(InvokeEventCallback);
        }

        /// <summary>
        /// Ignores the Unity player argument; handlers are called with this wrapper through
        /// InvokeEventCallback.
        /// </summary>
        private void OnLoopPointReached(VideoPlayer videoPlayer)
        {
            _playCallbackList?.Invoke(InvokeEventCallback);
        }

        private void OnErrorReceived(VideoPlayer videoPlayer, string error)
        {
            // A lambda is used here because the error text must be passed along, which the shared
            // single-argument helper cannot do.
            _errorCallbackList?.Invoke(callback => callback(this, error));
        }

        /// <summary>
        /// Shared by the prepare and loop-point lists to call each handler with this wrapper.
        /// </summary>
        private void InvokeEventCallback(Action<IVideoPlayer> callback)
        {
            callback(this);
        }
    }
}
