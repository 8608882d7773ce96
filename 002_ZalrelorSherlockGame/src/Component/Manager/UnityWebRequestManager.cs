/*
 * Loads text, sprites, raw bytes, audio clips and files over UnityWebRequest, and prepares videos
 * through an IVideoPlayer; results reach the caller as a Result through a DidComplete callback.
 * Each web request method validates its arguments, starts the request and stores the callback in a
 * dictionary keyed by the returned async operation. It then hooks that operation's completed
 * event. The matching handler looks the callback up and removes both the entry and itself. It then
 * builds either a payload or an Error carrying the domain, LOAD_FAILED, a developer message and a
 * localized message. Videos are keyed by player ID instead and finish through the player's prepare
 * or error callbacks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Networking;
using static Zalrelor.Sherlock.Game.Component.Manager.WebRequestManagerErrorCode;

namespace Zalrelor.Sherlock.Game.Component.Manager
{
    [ExcludeFromCodeCoverage]
    public class UnityWebRequestManager : IWebRequestManager
    {
        /// <summary>
        /// Pending text callbacks, one per in-flight operation; each entry is removed in
        /// OnGetTextCompleted.
        /// </summary>
        private readonly Dictionary<AsyncOperation, DidComplete<string>> _loadTextCallbacks =
            new Dictionary<AsyncOperation, DidComplete<string>>();

        private readonly Dictionary<AsyncOperation, DidComplete<ISprite>> _loadSpriteCallbacks =
            new Dictionary<AsyncOperation, DidComplete<ISprite>>();

        private readonly Dictionary<AsyncOperation, DidComplete<byte[]>> _loadBinaryCallbacks =
            new Dictionary<AsyncOperation, DidComplete<byte[]>>();

        /// <summary>
        /// Download callbacks may be null, because DownloadFile does not check onComplete.
        /// </summary>
        private readonly Dictionary<AsyncOperation, DidComplete> _downloadCallbacks =
            new Dictionary<AsyncOperation, DidComplete>();

        private readonly Dictionary<AsyncOperation, DidComplete<IAudioClip>> _loadAudioCallbacks =
            new Dictionary<AsyncOperation, DidComplete<IAudioClip>>();

        /// <summary>
        /// Pending video callbacks keyed by IVideoPlayer.id, so only one load per player can be
        /// pending at a time.
        /// </summary>
        private readonly Dictionary<int, DidComplete<IVideoPlayer>> _loadVideoClips =
            new Dictionary<int, DidComplete<IVideoPlayer>>();

        public string PathToAbsoluteUri(string path)
        {
            return new Uri(path).AbsoluteUri;
        }

        public void GetText(string uri, DidComplete<string> onComplete)
        {
            if (string.IsNullOrEmpty(uri))
            {
                throw new ArgumentNullOrEmptyException(nameof(uri), uri);
            }

            if (onComplete == null)
            {
                throw new ArgumentNullException(nameof(onComplete));
            }

            Trace($"GetText: {uri}");
            // UnityWebRequest.Get uses a buffer download handler, whose text and data the
            // completion handlers read.
            var request = UnityWebRequest.Get(uri);
            var asyncOperation = request.SendWebRequest();

            // The entry is stored before the handler is hooked, so it exists by the time the
            // handler can run.
            _loadTextCallbacks[asyncOperation] = onComplete;

            asyncOperation.completed += OnGetTextCompleted;
        }

        public void GetSprite(string uri, DidComplete<ISprite> onComplete)
        {
            if (string.IsNullOrEmpty(uri))
            {
                throw new ArgumentNullOrEmptyException(nameof(uri), uri);
            }

            if (onComplete == null)
            {
                throw new ArgumentNullException(nameof(onComplete));
            }

            Trace($"GetSprite: {uri}");
            // UnityWebRequestTexture attaches a texture download handler, which
            // OnGetSpriteCompleted reads with DownloadHandlerTexture.GetContent.
            var request = UnityWebRequestTexture.GetTexture(uri);
            var asyncOperation = request.SendWebRequest();

            _loadSpriteCallbacks[asyncOperation] = onComplete;

            asyncOperation.completed += OnGetSpriteCompleted;
        }

        public void GetBinary(string uri, DidComplete<byte[]> onComplete)
        {
            if (string.IsNullOrEmpty(uri))
            {
                throw new ArgumentNullOrEmptyException(nameof(uri), uri);
            }

            if (onComplete == null)
            {
                throw new ArgumentNullException(nameof(onComplete));
            }

            Trace($"GetBinary: {uri}");
            // This is the same request as GetText; only the completion handler differs, reading
            // bytes instead of text.
            var request = UnityWebRequest.Get(uri);
            var asyncOperation = request.SendWebRequest();

            _loadBinaryCallbacks[asyncOperation] = onComplete;

            asyncOperation.completed += OnGetBinaryCompleted;
        }

        public void GetAudioClip(string uri, AudioType type, DidComplete<IAudioClip> onComplete)
        {
            if (string.IsNullOrEmpty(uri))
            {
                throw new ArgumentNullOrEmptyException(nameof(uri), uri);
            }

            if (onComplete == null)
            {
                throw new ArgumentNullException(nameof(onComplete));
            }

            Trace($"GetAudioClip: {uri}");
            // The AudioType tells Unity how to decode the bytes into a clip, which
            // DownloadHandlerAudioClip.GetContent reads back.
            var request = UnityWebRequestMultimedia.GetAudioClip(uri, type);
            var asyncOperation = request.SendWebRequest();

            _loadAudioCallbacks[asyncOperation] = onComplete;

            asyncOperation.completed += OnGetAudioCompleted;
        }

        public void GetVideoClip(IVideoPlayer player, string uri, DidComplete<IVideoPlayer> onComplete)
        {
            if (player == null)
            {
                throw new ArgumentNullException(nameof(player));
            }

            if (string.IsNullOrEmpty(uri))
            {
                throw new ArgumentNullOrEmptyException(nameof(uri), uri);
            }

            if (onComplete == null)
            {
                throw new ArgumentNullException(nameof(onComplete));
            }

            Trace($"GetVideoClip: {uri}");

            // Dictionary.Add throws ArgumentException if this player already has a pending load,
            // and it does so before any handler is attached.
            _loadVideoClips.Add(player.id, onComplete);
            // Registered before Prepare so that the entry and the handlers are in place when the
            // player reports back.
            player.AddPrepareCompleteCallback(OnPrepareVideoCompleted);
            player.AddErrorReceivedHandler(OnPrepareVideoFailed);
            player.Prepare(uri);
        }

        public void DownloadFile(string uri, string targetPath, DidComplete onComplete)
        {
            if (string.IsNullOrEmpty(uri))
            {
                throw new ArgumentNullOrEmptyException(nameof(uri), uri);
            }

            if (string.IsNullOrEmpty(targetPath))
            {
                throw new ArgumentNullOrEmptyException(nameof(targetPath), targetPath);
            }

            var request = UnityWebRequest.Get(uri);
            // The handler writes the body straight to targetPath; with removeFileOnAbort set, it
            // deletes the partial file if the request is aborted.
            request.downloadHandler = new DownloadHandlerFile(targetPath) {removeFileOnAbort = true};
            var asyncOperation = request.SendWebRequest();

            // onComplete may be null here; OnDownloadCompleted then builds the result but invokes
            // nothing.
            _downloadCallbacks[asyncOperation] = onComplete;

            asyncOperation.completed += OnDownloadCompleted;
        }

        private void OnGetTextCompleted(AsyncOperation operation)
        {
            var request = (UnityWebRequestAsyncOperation)operation;
            // The entry is removed before the callback runs, so the dictionary does not keep
            // finished requests.
            var callback = _loadTextCallbacks[operation];
            _loadTextCallbacks.Remove(operation);

            // Unhooking drops the operation's reference to this manager's handler.
            operation.completed -= OnGetTextCompleted;

            // The text is read even on failure and returned alongside the error.
            var text = request.webRequest.downloadHandler.text;
            // Success is judged by the HTTP and network error flags, so an empty body counts as
            // success and an error page with a body counts as a failure.
            var result = new Result<string>(text,
                request.webRequest.isHttpError || request.webRequest.isNetworkError
                    ? new Error(domain, LOAD_FAILED,
                        $"WebRequestManager#GetText({request.webRequest.url}) failed.",
                        Lang.webRequestManagerErrorLoadFailedMsg.ToString())
                    : null);

            callback(result);
        }

        private void OnGetSpriteCompleted(AsyncOperation operation)
        {
            var request = (UnityWebRequestAsyncOperation)operation;
            var webRequest = request.webRequest;
            var callback = _loadSpriteCallbacks[operation];
            _loadSpriteCallbacks.Remove(operation);

            operation.completed -= OnGetSpriteCompleted;

            Result<ISprite> result;

            // Failure is judged from the HTTP and network flags, and the developer message
            // includes webRequest.error.
            if (webRequest.isHttpError || webRequest.isNetworkError)
            {
                result = new Result<ISprite>(null,
                    new Error(domain, LOAD_FAILED,
                        $"WebRequestManager#GetSprite({request.webRequest.url}) failed. Error : {webRequest.error}",
                        Lang.webRequestManagerErrorLoadFailedMsg.ToString()));
            }
            else
            {
                var texture = DownloadHandlerTexture.GetContent(webRequest);
                // The sprite covers the whole texture with a centred pivot: a 256x128 texture
                // gives Rect(0, 0, 256, 128) and pivot (0.5, 0.5).
                result =
                    new Result<ISprite>(
                        new UnitySprite(Sprite.Create(texture,
                            new Rect(0, 0, texture.width, texture.height),
                            new Vector2(0.5f, 0.5f))), null);
            }

            callback(result);
        }

        private void OnGetBinaryCompleted(AsyncOperation operation)
        {
            var request = (UnityWebRequestAsyncOperation)operation;
            var webRequest = request.webRequest;
            var callback = _loadBinaryCallbacks[operation];
            _loadBinaryCallbacks.Remove(operation);

            operation.completed -= OnGetBinaryCompleted;

            Result<byte[]> result;

            if (webRequest.isHttpError || webRequest.isNetworkError)
            {
                result = new Result<byte[]>(null,
                    new Error(domain, LOAD_FAILED,
                        $"WebRequestManager#GetBinary({request.webRequest.url}) failed. Error : {webRequest.error}",
                        Lang.webRequestManagerErrorLoadFailedMsg.ToString()));
            }
            else
            {
                // On success the payload is the raw downloaded bytes.
                result = new Result<byte[]>(webRequest.downloadHandler.data);
            }

            callback(result);
        }

        private void OnDownloadCompleted(AsyncOperation operation)
        {
            var request = (UnityWebRequestAsyncOperation)operation;
            var webRequest = request.webRequest;
            var callback = _downloadCallbacks[operation];
            _downloadCallbacks.Remove(operation);

            operation.completed -= OnDownloadCompleted;

            Result result;

            if (webRequest.isHttpError || webRequest.isNetworkError)
            {
                result = new Result(null,
                    new Error(domain, LOAD_FAILED,
                        $"WebRequestManager#DownloadFile({request.webRequest.url}) failed. Error : {webRequest.error}",
                        Lang.webRequestManagerErrorLoadFailedMsg.ToString()));
            }
            else
            {
                result = new Result();
            }

            // A download started without a callback ends here, after its entry and handler have
            // already been removed.
            if (callback == null)
            {
                return;
            }

            callback(result);
        }

        private void OnGetAudioCompleted(AsyncOperation operation)
        {
            var request = (UnityWebRequestAsyncOperation)operation;
            var webRequest = request.webRequest;
            var callback = _loadAudioCallbacks[operation];
            _loadAudioCallbacks.Remove(operation);

            operation.completed -= OnGetAudioCompleted;

            Result<IAudioClip> result;

            if (webRequest.isHttpError || webRequest.isNetworkError)
            {
                result = new Result<IAudioClip>(null,
                    new Error(domain, LOAD_FAILED,
                        $"WebRequestManager#GetAudioClip({request.webRequest.url}) failed. Error : {webRequest.error}",
                        Lang.webRequestManagerErrorLoadFailedMsg.ToString()));
            }
            else
            {
                // The clip is wrapped in UnityAudioClip so that callers see an IAudioClip.
                var clip = DownloadHandlerAudioClip.GetContent(webRequest);
                result = new Result<IAudioClip>(new UnityAudioClip(clip));
            }

            callback(result);
        }

        private void OnPrepareVideoCompleted(IVideoPlayer player)
        {
            // The ID is read up front as the key for looking up the pending callback.
            var id = player.id;

            // Both player handlers are removed on success, so a later error or prepare on this
            // player no longer reaches this manager.
            UnsubscribeVideoPlayerEvents(player);

            var callback = FetchVideoPlayerLoadCompleteHandler(id);
            if (callback != null)
            {
                var result = new Result<IVideoPlayer>(player);

                callback(result);
            }
        }

        /// <summary>
        /// Reached through the player's error callback, which supplies the Unity error text.
        /// </summary>
        private void OnPrepareVideoFailed(IVideoPlayer player, string error)
        {
            var id = player.id;

            UnsubscribeVideoPlayerEvents(player);

            // The callback is null when no load is pending for this ID, and then nothing is
            // called.
            var callback = FetchVideoPlayerLoadCompleteHandler(id);
            if (callback != null)
            {
                // The failure result still carries the player, with the player's error text in the
                // developer message.
                var result = new Result<IVideoPlayer>(player,
                    new Error(domain, LOAD_FAILED,
                        $"WebRequestManager#GetVideoClip failed. Error: {error}",
                        Lang.webRequestManagerErrorLoadFailedMsg.ToString())
                );

                callback(result);
            }
        }

        /// <summary>
        /// Must remove exactly the delegates that GetVideoClip added, so that both success and
        /// failure leave the player free of this manager's handlers.
        /// </summary>
        private void UnsubscribeVideoPlayerEvents(IVideoPlayer player)
        {
            player.RemovePrepareCompleteCallback(OnPrepareVideoCompleted);
            player.RemoveErrorReceivedHandler(OnPrepareVideoFailed);
        }


        [CanBeNull]
        private DidComplete<IVideoPlayer> FetchVideoPlayerLoadCompleteHandler(int id)
        {
            // Takes the callback out so each load completes at most once; a second prepare or
            // error event for the same ID gets null.
            if (_loadVideoClips.ContainsKey(id))
            {
                var did = _loadVideoClips[id];
                _loadVideoClips.Remove(id);
                return did;
            }

            return null;
        }

        private void Trace(string message)
        {
            // Log lines are prefixed with the full type name and filed under the Resources
            // section.
            LogUtil.Trace(LogSection.Resources, $"{typeof(UnityWebRequestManager)} - {message}");
        }
    }
}
