/*
 * Finishes a chapter. If the chapter has a newspaper, the task runs the controller's
 * show-newspaper window task as a child and completes together with it; otherwise it succeeds at
 * once. On completion it clears the controller's currentChapter, but only when the result has no
 * error. Other outcomes leave the chapter marked as current.
 */
using System;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Chapter
{
    /// <summary>
    /// Задание на завершение главы.
    /// </summary>
    public class EndChapterTask : ChapterTask
    {
        private IChapterContoller _chapterContoller;
        private IChapter _chapter;
        
        #region Constructors

        public EndChapterTask([NotNull] IChapterContoller chapterContoller, [NotNull] IChapter chapter)
        {
            if (chapterContoller == null)
            {
                throw new ArgumentNullException(nameof(chapterContoller));
            }

            if (chapter == null)
            {
                throw new ArgumentNullException(nameof(chapter));
            }

            this._chapterContoller = chapterContoller;
            this._chapter = chapter;
        }

        #endregion Constructors

        protected override void DoExecute()
        {
            ULog.Trace("EndChapterTask#DoExecute: Chapter " + _chapter + " did end");

            if (this._chapter.newspaper != null)
            {
                // Completion of this task is tied to the newspaper window task, so currentChapter
                // is only cleared after that window's task finishes.
                this.ExecuteChildTaskAndComplete(this._chapterContoller.CreateShowNewspaperWindow(_chapter));
            }
            else
            {
                this.Succeed();
            }
        }
        protected override void OnComplete()
        {
            ULog.Trace("EndChapterTask#OnComplete");
            // An error result, including one from the newspaper window task, leaves currentChapter
            // unchanged.
            if (this.result.error == null)
            {
                this._chapterContoller.currentChapter = null;
            }
            
            // Called after the reset so that base completion handling sees currentChapter already
            // cleared.
            base.OnComplete();
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            this._chapterContoller = null;
            this._chapter = null;
        }
    }
}
