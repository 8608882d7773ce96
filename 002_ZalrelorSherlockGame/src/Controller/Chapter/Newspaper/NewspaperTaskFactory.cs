/*
 * Creates and configures the task that shows the newspaper window for a chapter. The factory
 * resolves a ShowNewspaperWindowTask through dependency injection and calls Setup with the window
 * and chapter before returning it, so callers receive a task that is already set up. During
 * preparation the task gets resource handles for the newspaper logo and the article image from the
 * resource controller and stores them on the newspaper model. It also queues the load of each
 * image in a task sequence. The window is then set up with that newspaper. If the chapter has no
 * newspaper, preparation fails with a chapter error and the window is left unconfigured.
 */
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.View.UI.Window.Newspaper;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Chapter.Newspaper
{
    public class NewspaperTaskFactory : FactoryByDependencyInjection, INewspaperTaskFactory
    {
        public NewspaperTaskFactory([NotNull] IDependencyInjection dependencyInjection)
            : base(dependencyInjection)
        {
        }

        public ITask<object> CreateShowNewspaperWindow(IUINewspaperWindow window, IChapter chapter)
        {
            // Setup runs here, before the task is returned, so callers never hold a task that
            // lacks its window and chapter.
            var task = this.Resolve<ShowNewspaperWindowTask>();
            task.Setup(window, chapter);

            return task;
        }

        protected override void DoManagedDispose() { }
    }

    public class ShowNewspaperWindowTask : ShowWindowTask<IUINewspaperWindow>
    {
        private IChapter _chapter;
        private IResourceController _resourceController;

        /// <summary>
        /// Only the resource controller is checked and kept here. The other three services go to
        /// the window-task base class.
        /// </summary>
        public ShowNewspaperWindowTask([NotNull] IWindowController windowController,
            [NotNull] IAudioController audioController,
            [NotNull] IResourceController resourceController,
            [NotNull] IUIAnimationFactory uiAnimationFactory)
            : base(windowController, audioController, uiAnimationFactory)
        {
            if (resourceController == null) throw new System.ArgumentNullException(nameof(resourceController));

            _resourceController = resourceController;
        }

        protected override string errorDomain => ChapterErrorCode.domain;

        protected override global::Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging.LogSection defaultLogSection =>
            global::Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging.LogSection.Chapter;

        /// <summary>
        /// This method null-checks only the chapter. The window goes straight to SetupComplete in
        /// the base class.
        /// </summary>
        public void Setup([NotNull] IUINewspaperWindow window, [NotNull] IChapter chapter)
        {
            if (chapter == null) throw new System.ArgumentNullException(nameof(chapter));

            _chapter = chapter;

            SetupComplete(window);
        }

        protected override ITask<object> CreatePrepareTask()
        {
            TaskSequence sequence = new TaskSequence();
            var newspaper = _chapter.newspaper;
            if (newspaper != null)
            {
                // Load newspaper logo
                var logoResAsset = Model.Resources.Asset.NewspaperLogo(newspaper.uid);
                // The handle is assigned to the model before its load is queued. The model
                // therefore references the resource that the sequence will load.
                newspaper.logoImageRes = _resourceController.GetResource<Zalrelor.Sherlock.Game.Component.Manager.ISprite>(logoResAsset);
                sequence.Add(_resourceController.CreateLoadResource<Zalrelor.Sherlock.Game.Component.Manager.ISprite>(logoResAsset),
                    1f);
                // Load newspaper article image
                var articleImgAsset = Model.Resources.Asset.NewspaperArticleImage(_chapter.season, _chapter.num);
                // The logo is keyed by the newspaper's uid, while the article image is keyed by
                // the chapter's season and number.
                newspaper.articleImageRes = _resourceController.GetResource<Zalrelor.Sherlock.Game.Component.Manager.ISprite>(articleImgAsset);
                sequence.Add(_resourceController.CreateLoadResource<Zalrelor.Sherlock.Game.Component.Manager.ISprite>(articleImgAsset),
                    1f);
            }
            else
            {
                // After the failure is raised, the empty sequence is still returned below.
                FailWith(ChapterErrorCode.NEWSPAPER_IS_NOT_DEFINED, "Newspaper is not defined!",
                    Localization.Generated.Lang.chapterErrorShowNewspaper);
            }

            return sequence;
        }

        protected override void DoSetupWindow()
        {
            // This uses the same null check as preparation, so a chapter without a newspaper never
            // reaches the window's Setup.
            if (this._chapter.newspaper != null) _window.Setup(_chapter.newspaper);
        }

        protected override void DoManagedDispose()
        {
            // References are dropped on dispose, so the task cannot be prepared again afterwards.
            _chapter = null;
            _resourceController = null;
        }
    }
}
