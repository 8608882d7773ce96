using System;
using System.Text.RegularExpressions;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Video;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
    /// <summary>
    /// Задача по загрузке видеоклипа.
    /// </summary>
    public class LoadVideoClipTask : LoadByWebRequestTask<IVideoPlayer>
    {
        /// <summary>
        /// Видеоменеджер.
        /// </summary>
        private IVideoManager _videoManager;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="webRequestManager"/> is <c>null</c>.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="resourcePath"/> is <c>null</c> or empty.
        /// </exception>
        /// <param name="webRequestManager">Менеджер веб-запросов.</param>
        /// <param name="resourcePath">Путь к видеоклипу.</param>
        public LoadVideoClipTask(
            [NotNull] IWebRequestManager webRequestManager,
            [NotNull] IVideoManager videoManager,
            [NotNull][NotEmpty] string resourcePath)
            : base(webRequestManager, resourcePath)
        {
            // The base constructor runs first, so the web request manager and path are checked
            // before the video manager.
            if (videoManager == null)
            {
                throw new ArgumentNullException(nameof(videoManager));
            }

            // Kept until dispose because every request creates a new player through it.
            _videoManager = videoManager;
        }

        /// <summary>
        /// Выполняет загрузку указанного url.
        /// </summary>
        /// <param name="webRequestManager">Менеджер веб-запросов.</param>
        /// <param name="url">Url.</param>
        /// <param name="requestDidComplete">Метод, который вызвается по завершении запроса.</param>
        protected override void DoRequest(
            IWebRequestManager webRequestManager,
            string url,
            DidComplete<IVideoPlayer> requestDidComplete)
        {
            // Takes the last path segment as the player name, e.g. "a/b/intro.mp4" gives
            // "intro.mp4"; a url without a slash does not match and yields an empty name.
            var name = Regex.Match(url, ".*/([^/]+$)").Groups[1].Value;
            // A new player is created for each request and handed to the manager, which fills it
            // with the clip before calling back.
            var videoPlayer = _videoManager.CreateVideoPlayer(name);

            webRequestManager.GetVideoClip(videoPlayer, url, requestDidComplete);
        }

        /// <summary>
        /// Возвращает признак пустого результата в <paramref name="data"/>.
        /// </summary>
        /// <param name="data">Видеоплеер.</param>
        protected override bool IsContentEmpty(IVideoPlayer data)
            => data == null;

        /// <summary>
        /// Освобождает управляемые ресурсы.
        /// </summary>
        protected override void DoManagedDispose()
        {
            // Only the reference is dropped; players already created are not released here.
            _videoManager = null;
        }
    }
}
