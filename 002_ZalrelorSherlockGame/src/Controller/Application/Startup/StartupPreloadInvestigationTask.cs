/*
 * Startup task that fetches the saved game from the info service and loads the chapter it points
 * at. The season and chapter of the saved investigation select the chapter. When the investigation
 * has not started, no save data is passed to the chapter loader. The chapter task's progress
 * becomes this task's progress, and its result completes this task, with a chapter-specific error
 * message on failure.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Chapter;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Response.Info;
using Zalrelor.Sherlock.Game.Service.EndPoint.Info;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Application.Startup {
  public class StartupPreloadInvestigationTask : ProgressTaskBase {
    private IChapterContoller _chapterController;
    private IInfoService _infoService;

    public StartupPreloadInvestigationTask(
      [NotNull] IChapterContoller chapterController,
      [NotNull] IInfoService infoService) {
      if (chapterController == null) {
        throw new ArgumentNullException(nameof(chapterController));
      }

      if (infoService == null) {
        throw new ArgumentNullException(nameof(infoService));
      }

      _chapterController = chapterController;
      _infoService = infoService;
    }

    protected override string errorDomain => ApplicationErrorCode.domain;
    protected override LogSection defaultLogSection => LogSection.Application;

    protected override void DoExecute() {
      _infoService.LoadSavedGame(OnLoadSaveGame);
    }

    protected override void DoInterrupt() {
    }

    protected override void DoManagedDispose() {
      _chapterController = null;
      _infoService = null;
    }

    private void OnLoadSaveGame(IResult<LoadSavedGameResponseData> res) {
      // Ignores a response that arrives after the task left its working phase.
      if (!isWorkingPhase) return;
      
      // A service error takes precedence and is kept as the parent error; a response with neither
      // error nor data fails with a separate code.
      if (res.error != null) {
        FailWith(ApplicationErrorCode.STARTUP_LOAD_SAVED_GAME_FAILED, "Can't load game save data.", Lang.applicationErrorStartupLoadSavedGameFailedMsg, res.error);
        return;
      } else if (res.data == null) {
        FailWith(ApplicationErrorCode.STARTUP_INVALID_SAVED_GAME_DATA, "Game save data is null.", Lang.applicationErrorStartupInvalidSavedGameDataMsg);
        return;
      }
      
      var data = res.data;
      var investigation = data.investigation;
      var season = (ushort)investigation.season;
      var chapter = (ushort)investigation.chapter;

      // Season and chapter were read above, so they still come from the save even when the data is
      // dropped here.
      if (investigation.currentState == InvestigationState.NotStarted) {
        // Загружаем только информацию о навигации, без деталей.
        data = null;
      }
      
      var seasonChapter = new SeasonChapter(season, chapter);
      LoadChapter(_chapterController.CreateLoadChapter(seasonChapter, data), season, chapter);
    }

    private void LoadChapter(ITask<Model.Chapter.IChapter> task, ushort season, ushort chapter) {
      // Progress is bound to the chapter task before that task is started.
      ProgressByTask(task as IProgressTask<Model.Chapter.IChapter>);

      // Example: season 1, chapter 3 gives "Load chapter s01c03 at startup failed".
      ExecuteChildTaskAndComplete(task,
                                  ApplicationErrorCode.STARTUP_LOAD_CHAPTER_FAILED,
                                  string.Format("Load chapter s{0:D2}c{1:D2} at startup failed", season, chapter),
                                  Lang.applicationErrorStartupLoadChapterFailedMsg);
    }
  }
}
