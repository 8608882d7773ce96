using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.Popup;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Controller.Window.Alert;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Window;
using Zalrelor.Sherlock.Game.View.UI;
using Zalrelor.Sherlock.Game.View.UI.Cover;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.Sherlock.Game.View.UI.Window.Alert;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;
using System;
using System.Collections.Generic;

namespace Zalrelor.Sherlock.Game.Controller.Window
{
    /// <summary>
    /// Контроллер окон.
    /// </summary>
    public class WindowController : PopupBaseController<IUIWindow>, IWindowController, IUICoverSwitcher
    {
        /*====================================
         * События
         *===================================*/
        /// <summary>
        /// Событие изменения списка открытых окон.
        /// </summary>
        public event EventHandler OpenedWindowsChanged;

        /*====================================
         * Свойства
         *===================================*/

        public IReadOnlyList<IUIWindow> openedWindows
        {
            get
            {
                return _openedPopups;
            }
        }


        /// <summary>
        /// Exposed so callers can get prefabs to pass to CreateWindow.
        /// </summary>
        public IWindowPrefabProvider prefabProvider
        {
            get
            {
                return _windowPrefabProvider;
            }
        }

        protected override LogSection defaultLogSection
        {
            get
            {
                return LogSection.Window;
            }
        }

        /*====================================
         * Поля
         *===================================*/
        private IInputController _inputController;
        private IUIController _uiController;
        private IWindowTaskFactory _taskFactory;
        private IWindowPrefabProvider _windowPrefabProvider;
        private IErrorHandler _errorHandler;

        private IUIAlertWindow _alertWindow;
        private Dictionary<AlertOption, string> _alertCachedButtonCaptions;
        /// <summary>
        /// Layer that holds every open window except the top one, so only the top window stays on
        /// the active layer.
        /// </summary>
        private IEntityBehaviour _windowLayerUnderCover;

        /*====================================
         * Методы
         *===================================*/

        /// <summary>
        /// Инициализирует новый экземпляр контроллера окон.
        /// </summary>
        /// <param name="inputController">Контроллер ввода.</param>
        /// <param name="uiController">Контроллер интерфейса.</param>
        /// <param name="objectManager">Менеджер объектов для инвертированного управления.</param>
        /// <param name="taskFactory"></param>
        /// <param name="windowPrefabProvider">Провайдер префабов окон.</param>
        /// <param name="errorHandler">Обработчик ошибок.</param>
        public void Setup(IInputController inputController, IUIController uiController, 
            IObjectManager objectManager, IWindowTaskFactory taskFactory, 
            IWindowPrefabProvider windowPrefabProvider, IErrorHandler errorHandler)
        {
            if (inputController == null)
            {
                throw new ArgumentNullException("inputController");
            }

            if (uiController == null)
            {
                throw new ArgumentNullException("uiController");
            }

            if (taskFactory == null)
            {
                throw new ArgumentNullException("taskFactory");
            }

            if (windowPrefabProvider == null)
            {
                throw new ArgumentNullException("windowPrefabProvider");
            }

            if (errorHandler == null)
            {
                throw new ArgumentNullException("errorHandler");
            }

            var uiView = uiController.uiView;
            if (uiView == null)
            {
                throw new ArgumentException("uiView is null", "uiController");
            }

            // The base setup gets its layers before windowLayerUnderCover is checked, so a throw
            // below leaves the base already set up while SetupComplete has not run.
            Setup(objectManager, uiView.windowLayer, uiView.inactiveWindowLayer);

            _windowLayerUnderCover = uiView.windowLayerUnderCover;
            if (_windowLayerUnderCover == null)
            {
                throw new ArgumentException("windowLayerUnderCover is null", "uiController");
            }

            _inputController = inputController;
            _uiController = uiController;

            _taskFactory = taskFactory;
            _windowPrefabProvider = windowPrefabProvider;
            _errorHandler = errorHandler;

            // Runs last, after every field is assigned.
            SetupComplete();
        }

        /// <summary>
        /// Создает новое окно и возвращает объект-обертку.
        /// </summary>
        /// <typeparam name="TUIWindow">Тип объекта, реализующего обертку окна.</typeparam>
        /// <param name="windowPrefab">Загруженный префаб окна.</param>
        /// <returns></returns>
        public TUIWindow CreateWindow<TUIWindow>(object windowPrefab)
            where TUIWindow : class, IUIWindow
        {
            if (windowPrefab == null)
            {
                throw new ArgumentNullException("windowPrefab");
            }

            // _objectManager is set by the base Setup, so null here means Setup has not been
            // called.
            if (_objectManager == null)
            {
                throw new InvalidOperationException("Controller hasn't been setup yet!");
            }

            TUIWindow window;
            try
            {
                // New windows start on the inactive layer. Only ShowWindow puts them among the
                // opened ones.
                window = _objectManager.InstantiateObject<TUIWindow>(windowPrefab, _inActiveLayer);
            } 
            catch (ArgumentException e)
            {
                // Rethrows under the caller's parameter name and keeps the original as the inner
                // exception.
                throw new ArgumentException("Failed to create requested window!", "windowPrefab", e);
            }

            // Initialize runs before the caller gets the window, so it is ready to be shown.
            window.Initialize();

            return window;
        }
        
        /// <summary>
        /// Показывает окно без цепочки задач поведения.
        /// </summary>
        /// <param name="window">Отображаемое окно.</param>
        public void ShowWindow(IUIWindow window)
        {
            Show(window);
            
            // Analytics gets one open event for every call, including repeated shows of the same
            // window.
            SAnalytics.app.WindowOpen(window.window);

            // Show appends the window, so the old top is now at count - 2. For example, with 3
            // open windows index 1 moves under the cover and index 2 stays active.
            var count = _openedPopups.Count;
            if (count > 1)
            {
                _objectManager.SetParent(_openedPopups[count - 2], _windowLayerUnderCover);
            }

			if (OpenedWindowsChanged != null)
			{
				OpenedWindowsChanged(this, EventArgs.Empty);
			}
        }

        /// <summary>
        /// Показать окно.
        /// </summary>
        /// <typeparam name="TCloseData">Тип данных возвращаемых при закрытии окна.</typeparam>
        /// <param name="showWindowTask">Задача отображения окна (с поддержкой "Контекста").</param>
        public void ShowWindow<TCloseData>(ITask<TCloseData> showWindowTask)
            where TCloseData : class
        {
            if (showWindowTask == null)
            {
                throw new ArgumentNullException("showWindowTask");
            }

            // Failures of the task go to OnShowWindowTaskCompletion rather than to the caller.
            ExecuteTask(showWindowTask, OnShowWindowTaskCompletion);
        }
        
        /// <summary>
        /// Закрывает открытое окно.
        /// </summary>
        /// <param name="window">Закрываемое окно.</param>
        public void CloseWindow(IUIWindow window)
        {
            // Hide removes the window first, so the new top is at count - 1.
            Hide(window);

            var count = _openedPopups.Count;
            // With no windows left, only the event below runs.
            if (count > 0)
            {
                // Moves the new top window back from under the cover to the active layer,
                // reversing the move made in ShowWindow.
                _objectManager.SetParent(_openedPopups[count - 1], _activeLayer);
            }

			if (OpenedWindowsChanged != null) 
			{
				OpenedWindowsChanged (this, EventArgs.Empty);
			}
        }

        /// <summary>
        /// Проверяет, показано ли окно.
        /// </summary>
        /// <param name="window">Окно для проверки.</param>
        /// <returns>Значение, указывающее, показано ли окно.</returns>
        public bool IsWindowOpened(IUIWindow window)
        {
            return IsPopupOpened(window);
        }

        /// <summary>
        /// Показывает окно с текстом и заголовком в рамках контекста, 
        /// с кнопкой "ОК" и возможностью закрыть информационное окно.
        /// </summary>
        /// <param name="text">Текст сообщения.</param>
        /// <param name="title">Заголовок окна.</param>
        /// <param name="okCaption">Надпись на кнопке "ОК".</param>
        /// <param name="showCloseButton">Показать/скрыть кнопку закрытия окна.</param>
        public void ShowAlert(string text, string title, string okCaption = null, bool showCloseButton = true)
        {
            ExecuteTask(this.CreateShowAlert(text, title, okCaption, showCloseButton));
        }

        /// <summary>
        /// Создает задачу показа окна с текстом ошибки в рамках контекста, 
        /// с кнопкой "ОК" и, возможно, закрыть информационное окно.
        /// </summary>
        /// <param name="text">Текст сообщения.</param>
        /// <param name="showButtons">Показать/скрыть кнопки ОК, закрыть.</param>
        /// <returns></returns>
        public ITask<IResult<AlertOption>> CreateShowErrorAlert(string text, bool showButtons = true)
        {
            // Creates the single alert window and the caption cache on first use. It throws if
            // Setup has not run.
            SetupAlertWindow();

            // Only the Ok caption is reset here. The cache is shared by every alert, so captions
            // written by earlier alerts stay in the dictionary.
            _alertCachedButtonCaptions[AlertOption.Ok] = Lang.alertButtonOk.ToString();

            var title = Lang.errorTitle.ToString();
            // Null or empty text is replaced with the generic message, so the non-empty check in
            // the task factory passes.
            var localizedText = string.IsNullOrEmpty(text) 
                ? Lang.unknownErrorMsg.ToString() 
                : text;

            // With showButtons false the alert gets no Ok or Close option.
            var options = showButtons ? (AlertOption.Close | AlertOption.Ok) : AlertOption.None;

            return _taskFactory.CreateShowAlertWindow(_alertWindow, localizedText, title, options,
                _alertCachedButtonCaptions);
        }

        /// <summary>
        /// Показать окно с текстом ошибки в рамках контекста, 
        /// с кнопкой "ОК" и возможностью закрыть информационное окно.
        /// </summary>
        /// <param name="text">Текст сообщения.</param>
        /// <param name="showButtons">Показать/скрыть кнопки ОК, закрыть.</param>
        public void ShowErrorAlert(string text, bool showButtons = true)
        {
            CreateShowErrorAlert(text, showButtons).Execute();
        }

        /// <summary>
        /// Показать окно с ошибкой в рамках контекста, 
        /// с кнопкой "ОК" и возможностью закрыть информационное окно.
        /// </summary>
        /// <param name="error">Ошибка.</param>
        /// <param name="showButtons">Показать/скрыть кнопки ОК, закрыть.</param>
        public void ShowErrorAlert(IError error, bool showButtons = true)
        {
            if (error == null)
            {
                throw new ArgumentNullException("error");
            }

            ShowErrorAlert(ErrorToString(error), showButtons);
        }

        private string ErrorToString([NotNull]IError error)
        {
            return error.localizedMessage;
        }

        /// <summary>
        /// Создает задачу показа окна с текстом и заголовком, 
        /// с настраиваемыми кнопками и возможностью закрыть информационное окно.
        /// Для использования в рамках контекста - прямой вызов не рекомендуется.
        /// </summary>
        /// <param name="text">Текст сообщения.</param>
        /// <param name="title">Заголовок окна.</param>
        /// <param name="availableOptions">Варианты ответов пользователя.</param>
        /// <param name="okCaption">Надпись на кнопке "ОК".</param>
        /// <param name="yesCaption">Надпись на кнопке "Да".</param>
        /// <param name="noCaption">Надпись на кнопке "Нет".</param>
        /// <param name="cancelCaption">Надпись на кнопке "Отмена".</param>
        /// <returns>Результат выбора пользователя.</returns>
        public ITask<IResult<AlertOption>> CreateShowComplexAlert(string text, string title, 
            AlertOption availableOptions, string okCaption = null, string yesCaption = null, 
            string noCaption = null, string cancelCaption = null)
        {
            // Unlike the error alert, empty text and title are rejected here instead of being
            // replaced.
            if (String.IsNullOrEmpty(text))
            {
                throw new ArgumentNullOrEmptyException("text", text);
            }

            if (String.IsNullOrEmpty(title))
            {
                throw new ArgumentNullOrEmptyException("title", title);
            }

            SetupAlertWindow();

            // A caption is written only for options that are enabled. A null caption falls back to
            // the localized default.
            if ((AlertOption.Ok & availableOptions) != 0)
            {
                _alertCachedButtonCaptions[AlertOption.Ok] = okCaption ?? Lang.alertButtonOk.ToString();
            }

            if ((AlertOption.Yes & availableOptions) != 0)
            {
                _alertCachedButtonCaptions[AlertOption.Yes] = yesCaption ?? Lang.alertButtonYes.ToString();
            }

            if ((AlertOption.No & availableOptions) != 0)
            {
                _alertCachedButtonCaptions[AlertOption.No] = noCaption ?? Lang.alertButtonNo.ToString();
            }

            if ((AlertOption.Cancel & availableOptions) != 0)
            {
                _alertCachedButtonCaptions[AlertOption.Cancel] = cancelCaption ?? Lang.alertButtonCancel.ToString();
            }

            // The cached dictionary is passed, not a copy, so later alert calls overwrite captions
            // seen by earlier tasks.
            return _taskFactory.CreateShowAlertWindow(_alertWindow, 
                text, title, availableOptions, _alertCachedButtonCaptions);
        }

        public void AddCoverState(IUIWindow window, CoverMode coverMode)
        {
            _uiController.AddCoverState(window, coverMode);
        }

        public void RemoveCoverState(IUIWindow key)
        {
            _uiController.RemoveCoverState(key);
        }

        protected override void DoManagedDispose()
        {
            // Interaction is enabled again on dispose, for this controller.
            if (_inputController != null)
            {
                _inputController.EnableInteraction(this);
            }

            // The controller disposes the task factory it was given in Setup.
            if (_taskFactory != null)
            {
                _taskFactory.Dispose();
                _taskFactory = null;
            }

            _inputController = null;
            _uiController = null;
            _windowPrefabProvider = null;
            _errorHandler = null;
            _windowLayerUnderCover = null;
        }

        /// <summary>
        /// Обработчик завершения обработки задачи показа окна.
        /// </summary>
        /// <param name="result">Результат завершения задачи.</param>
        private void OnShowWindowTaskCompletion(ITaskResult<ITask<object>, object> result)
        {
            // A null result counts as success and is ignored.
            var error = result == null ? null : result.error;
            if (error != null)
            {
                // Showing a window that is already open only logs a warning. Every other error
                // goes to the error handler.
                if (error.domain == WindowErrorCode.domain &&
                    error.code == WindowErrorCode.WINDOW_IS_OPENED)
                {
                    ULog.Warn(error.ToString());
                    return;
                }

                _errorHandler.HandleError(result.error);
            }
        }

        /// <summary>
        /// Lazily creates the shared alert window. Repeated calls reuse the same window instance.
        /// </summary>
        private void SetupAlertWindow()
        {
            if (_windowPrefabProvider == null)
            {
                throw new InvalidOperationException("Controller hasn't been setup yet!");
            }

            if (_alertWindow == null)
            {
                // The cache is created before the window. If creation fails, _alertWindow stays
                // null and the next call tries again with a fresh cache.
                _alertCachedButtonCaptions = new Dictionary<AlertOption, string>();

                try
                {
                    _alertWindow = CreateWindow<IUIAlertWindow>(_windowPrefabProvider.alert);
                } 
                catch (ArgumentException e)
                {
                    // A prefab failure becomes InvalidOperationException for callers of the alert
                    // methods.
                    throw new InvalidOperationException("Window creation failed.", e);
                }
            }
        }
    }
}
