/*
 * Opens and tracks the notebook window. Setup stores the window controller, the chapter and
 * investigation controllers and the task factory, and creates the mission renderer factory from
 * the common factory. CreateShowWindow checks that setup ran and that a current chapter and
 * investigation exist. It creates the window from its prefab on first use, reuses it afterwards,
 * and asks the task factory for a show task, which ShowWindow runs through the window controller.
 * The window, task factory and renderer factory are disposed with the controller.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Investigation;
using Zalrelor.Sherlock.Game.Controller.Chapter;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.Sherlock.Game.View.UI.Window.Notebook;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Support.Attribute;
using ISpriteImageRendererFactory = Zalrelor.Sherlock.Game.View.Component.Data.IDataRendererFactory<Zalrelor.Sherlock.Game.Model.Investigation.IMission>;

namespace Zalrelor.Sherlock.Game.Controller.Notebook
{
    public class NotebookController : Controller, INotebookController
    {
        private IWindowController _windowController;

        [DisposeMode(DisposeModeType.Required)]
        private INotebookTaskFactory _taskFactory;
        private IChapterContoller _chapterController;
        private IInvestigationController _investigationController;

        [DisposeMode(DisposeModeType.Required)]
        [CanBeNull]
        private IUINotebookWindow _window;

        [DisposeMode(DisposeModeType.Required)]
        private ISpriteImageRendererFactory _missionRendererFactory;

        #region properties

        protected override LogSection defaultLogSection
        {
            get { return LogSection.Notebook; }
        }

        #endregion

        #region methods

        /// <summary>
        /// Настроить контроллер.
        /// </summary>
        /// <param name="windowController"></param>
        /// <param name="chapterContoller"></param>
        /// <param name="investigationController"></param>
        /// <param name="taskFactory"></param>
        public void Setup(IWindowController windowController, IChapterContoller chapterContoller, IInvestigationController investigationController, ICommonFactory commonFactory, INotebookTaskFactory taskFactory)
        {
            if (windowController == null) throw new ArgumentNullException(nameof(windowController));
            if (chapterContoller == null) throw new ArgumentNullException(nameof(chapterContoller));
            if (investigationController == null) throw new ArgumentNullException(nameof(investigationController));
            if (commonFactory == null) throw new ArgumentNullException(nameof(commonFactory));
            if (taskFactory == null) throw new ArgumentNullException(nameof(taskFactory));

            this._windowController = windowController;
            this._taskFactory = taskFactory;
            this._chapterController = chapterContoller;
            this._investigationController = investigationController;
            // The renderer factory is created once here and given to the window when the window is
            // first created.
            _missionRendererFactory = commonFactory.CreateDataRendererFactory<IMission>();

            SetupComplete();
        }



        /// <summary>
        /// Закрывает окно блокнота, если он открыт.
        /// </summary>
        public void CloseWindowIfOpened()
        {
            // Does nothing when the window was never created; otherwise Close is called with a
            // null argument, with no check of whether the window is currently shown.
            _window?.Close(null);
        }

        /// <summary>
        /// Окно открыто?
        /// </summary>
        public bool IsWindowOpened()
        {
            // A window that was never created counts as closed, without asking the window
            // controller.
            if (_window == null) return false;
            return _windowController.IsWindowOpened(_window);
        }

        /// <summary>
        /// Открывает окно блокнота.
        /// </summary>
        public void ShowWindow()
        {
            try
            {
                ITask<object> task = CreateShowWindow();
                _windowController.ShowWindow<object>(task);
            }
            catch (InvalidOperationException ex)
            {
                // An InvalidOperationException from either call is logged and swallowed; other
                // exception types propagate to the caller.
                ULog.Error("Notebook window creation failed: " + ex.Message);
            }
        }

        public ITask<object> CreateShowWindow()
        {
            // Each check throws InvalidOperationException, which ShowWindow catches; code that
            // calls CreateShowWindow directly must handle it itself.
            if (!isSetupCompeted) throw new InvalidOperationException("NotebookController hasn't been set up yet!");

            var chapter = _chapterController.currentChapter;
            if (chapter == null) throw new InvalidOperationException("Current chapter is not defined");

            var investigation = _investigationController.investigation;
            if (investigation == null) throw new InvalidOperationException("Investigation is not defined");

            if (_window == null)
            {
                _window =
                    this.CreateWindowFromPrefab<IUINotebookWindow>(
                        _windowController,
                        _windowController.prefabProvider?.notebook);
                // The renderer factory is assigned only at creation, since the same window
                // instance is reused afterwards.
                _window.missionRendererFactory = _missionRendererFactory;
            }

            // Chapter and investigation are read again on every call, so a reused window is shown
            // with the current values.
            return _taskFactory.CreateShowNotebookWindow(_window, chapter, investigation);
        }

        protected override void DoManagedDispose()
        {
            _windowController = null;
            // The controller disposes the window it created along with itself.
            _window?.Dispose();
            _window = null;
            _chapterController = null;
            _investigationController = null;
            _taskFactory?.Dispose();
            _taskFactory = null;
            _missionRendererFactory?.Dispose();
            _missionRendererFactory = null;
        }

        #endregion
    }
}
