using System;
using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Component.Window;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.Sherlock.Game.View.UI.Window.Alert;
using System.Collections.Generic;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.Sherlock.Game.View.UI.Cover;
using Zalrelor.UnityCoreLib.Core.Error;

namespace Zalrelor.Sherlock.Editor.Match3.Controller
{
    /// <summary>
    /// Window controller with no windows. Reading properties is harmless, and an error alert closes at
    /// once, but every other operation throws, so editor play must never open a window or alert.
    /// </summary>
    public class Match3WindowController : IWindowController
    {
        /// <summary>
        /// Both the prefab provider and the opened-window list are null, not empty, so callers must
        /// not enumerate them.
        /// </summary>
        public IWindowPrefabProvider prefabProvider => null;
        /// <summary>
        /// Never raised, because the set of windows never changes.
        /// </summary>
        public event EventHandler OpenedWindowsChanged;
        public IReadOnlyList<IUIWindow> openedWindows => null;
        /// <summary>
        /// Reports setup as done, so startup does not wait on Setup, which throws.
        /// </summary>
        public bool isSetupCompeted => true;

        public void Dispose()
        {
            throw NotImpl();
        }

        public void AddCoverState(IUIWindow key, CoverMode coverMode)
        {
            throw NotImpl();
        }

        public void RemoveCoverState(IUIWindow key)
        {
            throw NotImpl();
        }

        public void Setup(IInputController inputController,
                          IUIController uiController,
                          IObjectManager objectManager,
                          IWindowTaskFactory taskFactory,
                          IWindowPrefabProvider windowPrefabProvider,
                          IErrorHandler errorHandler)
        {
            // Throws even though setup is reported complete. The container must not call Setup on
            // this controller.
            throw NotImpl();
        }

        public TUIWindow CreateWindow<TUIWindow>(object windowPrefab) where TUIWindow : class, IUIWindow
        {
            throw NotImpl();
        }

        public void ShowWindow(IUIWindow window)
        {
            throw NotImpl();
        }

        public void ShowWindow<TCloseData>(ITask<TCloseData> showWindowTask) where TCloseData : class
        {
            throw NotImpl();
        }

        public void CloseWindow(IUIWindow window)
        {
            throw NotImpl();
        }

        public bool IsWindowOpened(IUIWindow window)
        {
            throw NotImpl();
        }

        /// <summary>
        /// Other alerts throw, so an error path that tries to show one turns into a
        /// NotImplementedException.
        /// </summary>
        public void ShowAlert(string text, string title, string okCaption = null, bool showClose = true)
        {
            throw NotImpl();
        }

        /// <summary>
        /// The error handler's alert: the error is already logged, so it closes at once and the error
        /// reaches the caller of the failed task instead.
        /// </summary>
        public ITask<IResult<AlertOption>> CreateShowErrorAlert(string text, bool showButtons = true)
        {
            return new Match3AutoSucceedTask<IResult<AlertOption>>();
        }

        public void ShowErrorAlert(string text, bool showButtons = true)
        {
            throw NotImpl();
        }

        public void ShowErrorAlert(IError error, bool showButtons = true)
        {
            throw NotImpl();
        }

        public ITask<IResult<AlertOption>> CreateShowComplexAlert(
            string text,
            string title,
            AlertOption availableOptions,
            string okCaption = null,
            string yesCaption = null,
            string noCaption = null,
            string cancelCaption = null)
        {
            throw NotImpl();
        }

        /// <summary>
        /// One shared factory keeps the message identical across all stubs.
        /// </summary>
        private Exception NotImpl()
        {
            return new NotImplementedException("Level editor doesn't need this functionality");
        }
    }
}
