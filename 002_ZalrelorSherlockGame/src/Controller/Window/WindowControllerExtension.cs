using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.Window.Alert;
using Zalrelor.Sherlock.Game.View.UI.Window.Alert;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.Controller.Window
{
    /// <summary>
    /// Convenience builders that pick an option set and forward to CreateShowComplexAlert or
    /// ShowAlert.
    /// </summary>
    public static class WindowControllerExtension
    {
        /// <summary>
        /// Создать задачу показа окна с текстом и заголовком, 
        /// с кнопкой "ОК" и возможностью закрыть информационное окно.
        /// </summary>
        /// <param name="windowController"></param>
        /// <param name="text">Текст сообщения.</param>
        /// <param name="title">Заголовок окна.</param>
        /// <param name="okCaption">Надпись на кнопке "ОК".</param>
        /// <param name="showClose">Показывать возможность закрыть информационное окно.</param>
        /// <returns>Результат выбора пользователя.</returns>
        public static ITask<IResult<AlertOption>> CreateShowAlert([NotNull]
            this IWindowController windowController,
            [NotNull]string text,
            [NotNull]string title,
            string okCaption = null,
            bool showClose = true)
        {
            if (windowController == null)
            {
                throw new ArgumentNullException("windowController");
            }

            // Ok is always offered. Close is added only when showClose is true.
            var availableOptions = AlertOption.Ok;
            if (showClose)
            {
                availableOptions |= AlertOption.Close;
            }
            // A null okCaption falls back to the localized Ok caption in CreateShowComplexAlert.
            // An empty text or title throws there.
            return windowController.CreateShowComplexAlert(text, title, availableOptions, okCaption);
        }

        /// <summary>
        /// Создать задачу для окна с комментарием и двумя кнопками "ОК" и "Отмена".
        /// </summary>
        /// <param name="windowController"></param>
        /// <param name="text">Текст для окна.</param>
        /// <param name="title">Заголовок окна.</param>
        /// <param name="okCaption">Надпись для кнопки "ОК".</param>
        /// <param name="cancelCaption">Надпись для кнопки "Отмена".</param>
        /// <param name="showClose">Позволить пользователю закрывать окно без выбора варианта.</param>
        /// <returns>Результат выбора пользователя.</returns>
        public static ITask<IResult<AlertOption>> CreateShowOkCancelConfirm([NotNull]
            this IWindowController windowController, 
            [NotNull]string text,
            [NotNull]string title,
            string okCaption = null, 
            string cancelCaption = null, 
            bool showClose = true)
        {
            if (windowController == null)
            {
                throw new ArgumentNullException("windowController");
            }

            // Ok and Cancel are always present. For example, with showClose the flags are Ok |
            // Cancel | Close.
            var availableOptions = AlertOption.Ok | AlertOption.Cancel;
            if (showClose)
            {
                availableOptions |= AlertOption.Close;
            }
            // The named argument skips yesCaption and noCaption, leaving them null.
            return windowController.CreateShowComplexAlert(text, title, availableOptions, okCaption, cancelCaption: cancelCaption);
        }

        /// <summary>
        /// Создать задачу для окна с комментарием и двумя кнопками "Да" и "Нет".
        /// </summary>
        /// <param name="windowController"></param>
        /// <param name="text">Текст для окна.</param>
        /// <param name="title">Заголовок окна.</param>
        /// <param name="yesCaption">Надпись для кнопки "Да".</param>
        /// <param name="noCaption">Надпись для кнопки "Нет".</param>
        /// <param name="showClose">Позволить пользователю закрывать окно без выбора варианта.</param>
        /// <returns>Результат выбора пользователя.</returns>
        public static ITask<IResult<AlertOption>> CreateShowYesNoConfirm([NotNull]
            this IWindowController windowController, 
            [NotNull]ILocalizedString text, 
            [NotNull]ILocalizedString title, 
            ILocalizedString yesCaption = null, ILocalizedString noCaption = null,
            bool showClose = true)
        {
            if (windowController == null)
            {
                throw new ArgumentNullException("windowController");
            }

            // text and title are checked because ToString is called on them below.
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }

            if (title == null)
            {
                throw new ArgumentNullException("title");
            }

            var availableOptions = AlertOption.Yes | AlertOption.No;
            if (showClose)
            {
                availableOptions |= AlertOption.Close;
            }
            // Null captions are passed on as null, so the Lang defaults for Yes and No apply.
            return windowController.CreateShowComplexAlert(text.ToString(), title.ToString(), availableOptions, 
                yesCaption: yesCaption != null ? yesCaption.ToString() : null,
                noCaption: noCaption != null ? noCaption.ToString() : null);
        }

        /// <summary>
        /// Создать задачу для окна с комментарием и тремя кнопками "Да", "Нет" и "Отмена".
        /// </summary>
        /// <param name="windowController"></param>
        /// <param name="text">Текст для окна.</param>
        /// <param name="title">Заголовок окна.</param>
        /// <param name="yesCaption">Надпись для кнопки "Да".</param>
        /// <param name="noCaption">Надпись для кнопки "Нет".</param>
        /// <param name="cancelCaption">Надпись для кнопки "Отмена".</param>
        /// <param name="showClose">Позволить пользователю закрывать окно без выбора варианта.</param>
        /// <returns>Результат выбора пользователя.</returns>
        public static ITask<IResult<AlertOption>> CreateShowYesNoCancelConfirm([NotNull]
            this IWindowController windowController, 
            [NotNull]string text,
            [NotNull]string title,
            string yesCaption = null, 
            string noCaption = null, 
            string cancelCaption = null, 
            bool showClose = true)
        {
            if (windowController == null)
            {
                throw new ArgumentNullException("windowController");
            }

            // All three answers are offered. Only Close depends on showClose.
            var availableOptions = AlertOption.Yes | AlertOption.No | AlertOption.Cancel;
            if (showClose)
            {
                availableOptions |= AlertOption.Close;
            }
            return windowController.CreateShowComplexAlert(text, title, availableOptions, yesCaption: yesCaption, noCaption: noCaption, cancelCaption: cancelCaption);
        }

        /// <summary>
        /// Создает задачу показа окна с ошибкой.
        /// </summary>
        /// <param name="windowController"></param>
        /// <param name="error">Ошибка.</param>
        /// <param name="showButtons">Показать/скрыть кнопки ОК, закрыть.</param>
        /// <returns>Задача показа окна с ошибкой.</returns>
        public static ITask<IResult<AlertOption>> CreateShowErrorAlert(
            [NotNull]this IWindowController windowController, 
            [NotNull]IError error, bool showButtons = true)
        {
            if (windowController == null)
            {
                throw new ArgumentNullException("windowController");
            }

            if (error == null)
            {
                throw new ArgumentNullException("error");
            }

            // An empty localizedMessage becomes the generic unknown-error text in the controller.
            return windowController.CreateShowErrorAlert(error.localizedMessage, showButtons);
        }

        /// <summary>
        /// Show alert window with text and title using message provided by LocalizedString.
        /// </summary>
        /// <param name="windowController"></param>
        /// <param name="text">Localized message.</param>
        /// <param name="title">LocalizedString of alert window title. Default is Lang.infoTitle.</param>
        /// <param name="okCaption">LocalizedString of ok button text. Default is Lang.alertButtonOk.</param>
        /// <param name="showClose">Flag indicating whether close button should be displayed or not. Default is true.</param>
        public static void ShowAlert([NotNull]this IWindowController windowController,
            [NotNull]ILocalizedString text,
            ILocalizedString title = null,
            ILocalizedString okCaption = null,
            bool showClose = true)
        {
            if (windowController == null)
            {
                throw new ArgumentNullException("windowController");
            }

            if (text == null)
            {
                throw new ArgumentNullException("text");
            }

            // When no title is given, Lang.infoTitle is used. A null okCaption stays null and gets
            // the default Ok caption.
            windowController.ShowAlert(text.ToString(), (title ?? Lang.infoTitle).ToString(),
                okCaption != null ? okCaption.ToString() : null,
                showClose);
        }
    }
}
