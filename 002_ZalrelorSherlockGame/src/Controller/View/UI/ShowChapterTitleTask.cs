/*
 * Shows the chapter title over the location screen through the shared
 * ShowInfoOverLocationScreenTask flow, giving the base its own sound effect and fixed settings.
 * SetupView binds the chapter to the UI's chapter title view before it is shown. OnComplete
 * unbinds it after the base has finished.
 */
using System;

using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.View.UI.ChapterTitle;
using Zalrelor.Sherlock.Game.View.UI.Component;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.View.UI {
  public class ShowChapterTitleTask : ShowInfoOverLocationScreenTask {
    IChapter _chapter;
    IUIChapterTitle _title;

    public ShowChapterTitleTask(
      [NotNull] IUIController uiController,
      [NotNull] IAudioController audioController,
      [NotNull] IAnimationFactory animationFactory,
      [NotNull] ICoroutineRunner coroutineRunner,
      [NotNull] IAsyncManager asyncManager,
      [NotNull] IChapter chapter)
      : base(uiController,
             audioController,
             animationFactory,
             coroutineRunner,
             asyncManager,
             SoundEffect.ShowChapterTitle,
             1.5f,
             false,
             true) {
      if (chapter == null) {
        throw new ArgumentNullException(nameof(chapter));
      }

      _chapter = chapter;
    }

    protected override IUIInfoOverLocation SetupView() {
      // Returns null when the UI view or its chapter title is missing; what happens with a null
      // view is up to the base.
      _title = _uiController.uiView?.chapterTitle;

      if (_title != null) {
        _title.source = _chapter;
      }

      return _title;
    }

    protected override void OnComplete() {
      base.OnComplete();

      // Clearing the source after base.OnComplete means the view no longer holds the chapter once
      // this task is done.
      if (_title != null) {
        _title.source = null;
      }
    }

    protected override void DoManagedDispose() {
      base.DoManagedDispose();
      _chapter = null;
      _title = null;
    }
  }
}
