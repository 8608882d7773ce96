/*
 * Holds the video dependencies set through Setup and hands task creation to the video task
 * factory. For the intro it picks a resolution from screen height and builds the localized intro
 * asset before asking the factory for the task; the prepare and play methods pass straight
 * through. On disposal it disposes the factory and only drops the other references.
 */
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;
using System;

namespace Zalrelor.Sherlock.Game.Controller.Video
{
    public class VideoController : Controller, IVideoController
    {
        private const int SCREEN_HEIGHT_FOR_FULL_HD = 1000;
        private const int SCREEN_HEIGHT_FOR_HD = 700;

        protected override LogSection defaultLogSection { get { return LogSection.Video; } }

        #region Fields

        private IVideoManager _videoManager;

        /// <summary>
        /// Marked as required for disposal; DoManagedDispose disposes it, while the other
        /// references are only cleared.
        /// </summary>
        [DisposeMode(DisposeModeType.Required)]
        private IVideoTaskFactory _taskFactory;


        private ILocalizationManager _localizationManager;

        private IScreenManager _screenManager;

		#endregion

		public void Setup(IVideoManager videoManager,
            ILocalizationManager localizationManager, IScreenManager screenManager,
            IVideoTaskFactory taskFactory)
        {
            if (videoManager == null) throw new ArgumentNullException(nameof(videoManager));
            if (localizationManager == null) throw new ArgumentNullException(nameof(localizationManager));
            if (screenManager == null) throw new ArgumentNullException(nameof(screenManager));
            if (taskFactory == null) throw new ArgumentNullException(nameof(taskFactory));

            _videoManager = videoManager;
            _taskFactory = taskFactory;
            _localizationManager = localizationManager;
            _screenManager = screenManager;

            SetupComplete();
		}

        public VideoResolution GetResolution()
        {
            // Only height is compared: 1080 gives FullHD, 720 gives HD and 640 gives SD; the
            // bounds are inclusive, so exactly 1000 is FullHD and exactly 700 is HD.
            var screenHeight = _screenManager.height;
            if (screenHeight >= SCREEN_HEIGHT_FOR_FULL_HD)
                return VideoResolution.FullHD;
            else if (screenHeight >= SCREEN_HEIGHT_FOR_HD)
                return VideoResolution.HD;

            return VideoResolution.SD;
        }

		#region VideoController implementation

		public ITask<object> CreatePlayIntro(bool isDownloaded = true)
        {
            var locale = _localizationManager.currentLocale;
            // Without a current locale the intro language cannot be chosen, so the call fails
            // before any task is made.
            if (locale == null)
                throw new System.InvalidOperationException("Current localization is not set.");

            // isDownloaded is passed through to the asset; clearAfterPlaying is always true here,
            // so the intro task disposes its player and clears the cached clip when it is
            // disposed.
            var asset = Game.Model.Resources.Asset.IntroVideo(locale.language, GetResolution(), isDownloaded);
            return _taskFactory.CreatePlayIntro(_videoManager, asset, true);
        }

        public ITask<IVideoPlayer> CreatePrepareVideo(IAsset asset)
        {
            return _taskFactory.CreatePrepareVideo(asset);
        }

        public ITask<IVideoPlayer> CreatePlayVideo(IVideoPlayer videoPlayer)
        {
            return _taskFactory.CreatePlayVideo(videoPlayer);
        }

        #endregion VideoController implementation

        #region Controller implementation

        protected override void DoManagedDispose()
        {
            _taskFactory?.Dispose();
            _taskFactory = null;

            _videoManager = null;
            _localizationManager = null;
            _screenManager = null;
        }

        #endregion
    }
}
