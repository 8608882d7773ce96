/*
 * Startup task that makes the intro video ready to play, unless the player has already seen it. It
 * builds two intro-video assets for the current language and resolution that differ only in their
 * last flag. It downloads the file from the first asset's path to the second's, then asks the
 * video controller to prepare the second. Success needs a player that reports itself as prepared.
 * Each step fails with its own application error code, download and prepare errors are kept as
 * parent errors, and callbacks after the working phase are ignored.
 */
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Controller.Video;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.Application.Startup {
  public class StartupPrepareIntroTask : TaskBase {
    private IVideoController _videoController;
    private IPlayerController _playerController;
    private ILocalizationManager _localizationManager;
    private IResourceController _resourceController;
    private IPathResolver _pathResolver;
    /// <summary>
    /// The downloaded intro asset, kept between the download and prepare steps.
    /// </summary>
    private IVideoClipAsset _asset;

    public StartupPrepareIntroTask(
        [NotNull] IVideoController videoController,
        [NotNull] IPlayerController playerController,
        [NotNull] IResourceController resourceController,
        [NotNull] ILocalizationManager localizationManager,
        [NotNull] IPathResolver pathResolver) {
      _videoController = videoController ?? throw new System.ArgumentNullException(nameof(videoController));
      _playerController = playerController ?? throw new System.ArgumentNullException(nameof(playerController));
      _localizationManager = localizationManager ?? throw new System.ArgumentNullException(nameof(localizationManager));
      _resourceController = resourceController ?? throw new System.ArgumentNullException(nameof(resourceController));
      _pathResolver = pathResolver ?? throw new System.ArgumentNullException(nameof(pathResolver));
    }

    protected override string errorDomain => ApplicationErrorCode.domain;
    protected override LogSection defaultLogSection => LogSection.Application;

    protected override void DoExecute() {
      // An intro already shown skips the locale check and the download entirely.
      if (_playerController.current.introShowed) {
        Succeed();
        return;
      }

      var locale = _localizationManager.currentLocale;
      // The language of the current locale selects the video, so a missing locale fails the task
      // at once.
      if (locale == null) {
        FailWith(ApplicationErrorCode.CURRENT_LOCALE_REQUIRED, "Current localization is not set", Lang.applicationErrorStartupPrepareIntroFailedMsg);
        return;
      }
      
      // Both assets use the same language and resolution; their resolved paths become the download
      // source and destination.
      var originVideoAsset = Model.Resources.Asset.IntroVideo(locale.language, _videoController.GetResolution(), false);
      _asset = Model.Resources.Asset.IntroVideo(locale.language, _videoController.GetResolution(), true);

      var task = _resourceController.CreateDownloadFile(_pathResolver.GetPath(originVideoAsset),
                                                        _pathResolver.GetPath(_asset));
      ExecuteChildTask(task, OnDownloadVideo);
    }

    private void OnDownloadVideo(ITaskResult<ITask<object>, object> res) {
      if (!isWorkingPhase) return;
      
      if (res.error == null) {
        // Preparation starts only after a successful download, and it uses the destination asset.
        var prepareTask = _videoController.CreatePrepareVideo(_asset);
        ExecuteChildTask(prepareTask, PrepareComplete);
        return;
      }
      
      FailWith(ApplicationErrorCode.PREPARE_INTRO_FAILED, "Download video failed", Lang.applicationErrorStartupPrepareIntroFailedMsg, res.error);
    }

    protected override void DoInterrupt() {
    }

    protected override void DoManagedDispose() {
      _videoController = null;
      _playerController = null;
      _localizationManager = null;
      _resourceController = null;
      _pathResolver = null;
      _asset = null;
    }

    private void PrepareComplete(ITaskResult<ITask<Component.Manager.IVideoPlayer>, Component.Manager.IVideoPlayer> res) {
      if (!isWorkingPhase) return;
      
      if (res.error == null) {
        // A prepare task that reports success but leaves the player unprepared still fails, with
        // its own code.
        if (res.data.isPrepared) {
          Succeed();
          return;
        }
        
        FailWith(ApplicationErrorCode.INTRO_VIDEO_PLAYER_NOT_PREPARED, "Prepare intro video completed, but video player not prepared",
                 Lang.applicationErrorStartupPrepareIntroFailedMsg);
        return;
      }
      
      // Reached when the prepare task itself returned an error, which is kept as the parent.
      FailWith(ApplicationErrorCode.PREPARE_INTRO_FAILED, "Prepare intro video failed", Lang.applicationErrorStartupPrepareIntroFailedMsg, res.error);
    }
  }
}
