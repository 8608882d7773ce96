/*
 * Declares the window controller. Setup gives it input, UI, object-manager, task-factory,
 * prefab-provider and error-handler collaborators. It then creates windows from prefabs, shows and
 * closes them, reports whether one is open, exposes the opened list with a change event, and shows
 * plain, error and multi-option alerts. It also extends IPopupBaseController and IUICoverSwitcher.
 */
using System;
using System.Collections.Generic;

using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Window;
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.Sherlock.Game.Controller.Popup;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.Sherlock.Game.View.UI.Window.Alert;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Window
{
    public interface IWindowController : IPopupBaseController, IUICoverSwitcher
    {
        event EventHandler OpenedWindowsChanged;

        IWindowPrefabProvider prefabProvider { get; }
        /// <summary>
        /// Annotated CanBeNull, so check it before enumerating.
        /// </summary>
        [CanBeNull]
        IReadOnlyList<IUIWindow> openedWindows { get; }

        /// <summary>
        /// errorHandler is the IErrorHandler above; taskFactory is the IWindowTaskFactory whose one
        /// method builds alert-window tasks.
        /// </summary>
        void Setup(
            [NotNull] IInputController inputController,
            [NotNull] IUIController uiController,
            [NotNull] IObjectManager objectManager,
            [NotNull] IWindowTaskFactory taskFactory,
            [NotNull] IWindowPrefabProvider windowPrefabProvider,
            [NotNull] IErrorHandler errorHandler);

        /// <summary>
        /// The prefab arrives as a plain object. TUIWindow must be a class implementing IUIWindow.
        /// </summary>
        [NotNull]
        TUIWindow CreateWindow<TUIWindow>([NotNull] object windowPrefab) where TUIWindow : class, IUIWindow;
        void ShowWindow([NotNull] IUIWindow window);
        /// <summary>
        /// This overload takes a prebuilt task whose close result must be a reference type.
        /// </summary>
        void ShowWindow<TCloseData>([NotNull] ITask<TCloseData> showWindowTask) where TCloseData : class;
        void CloseWindow([NotNull] IUIWindow window);
        bool IsWindowOpened([NotNull] IUIWindow window);

        void ShowAlert([NotNull] string text, [NotNull] string title, string okCaption = null, bool showClose = true);
        void ShowErrorAlert([CanBeNull] string text, bool showButtons = true);
        void ShowErrorAlert([NotNull] IError error, bool showButtons = true);
        /// <summary>
        /// Every caption is optional and defaults to null. The Create methods return a task
        /// yielding IResult&lt;AlertOption&gt;, where the Show methods return void.
        /// </summary>
        ITask<IResult<AlertOption>> CreateShowComplexAlert([NotNull] string text, [NotNull] string title,
            AlertOption availableOptions, string okCaption = null, string yesCaption = null, string noCaption = null,
            string cancelCaption = null);
        ITask<IResult<AlertOption>> CreateShowErrorAlert([CanBeNull] string text, bool showButtons = true);
    }
}
