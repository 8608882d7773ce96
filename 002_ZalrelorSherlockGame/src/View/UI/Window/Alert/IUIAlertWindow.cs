using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Alert
{
    /// <summary>
    /// Варианты ответов.
    /// </summary>
    [Flags]
    public enum AlertOption : byte
    {
        /// <summary>
        /// Нет ответа (окно закрыто без выбора пользователем варианта).
        /// </summary>
        None = 0,

        /// <summary>
        /// Закрыть.
        /// </summary>
        Close = 1,

        /// <summary>
        /// Да.
        /// </summary>
        Yes = 2,

        /// <summary>
        /// Нет.
        /// </summary>
        No = 4,

        /// <summary>
        /// ОК.
        /// </summary>
        Ok = 8,

        /// <summary>
        /// Отмена.
        /// </summary>
        Cancel = 16
    }

    /// <summary>
    /// Интерфейс окна оповещения.
    /// </summary>
    public interface IUIAlertWindow : IUIWindow<IResult<AlertOption>>
    {
        /// <summary>
        /// Shows the alert. availableOptions is a bit mask of AlertOption, so Yes | No (2 | 4 = 6)
        /// offers two answers. The window's result carries the one option picked. All string and
        /// dictionary arguments must be non-null.
        /// </summary>
        void Setup([NotNull] string localizedText, [NotNull] string localizedTitle, AlertOption availableOptions, [NotNull] IDictionary<AlertOption, string> buttonCaptions);
    }
}
