using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.Controller.Window
{
    /// <summary>
    /// Error codes of the window domain. An error is matched by domain together with code, as
    /// OnShowWindowTaskCompletion does for WINDOW_IS_OPENED.
    /// </summary>
    public class WindowErrorCode
    {
        /*====================================
         * Константы
         *===================================*/
        [NotNull]
        public static readonly String domain = "Zalrelor.Sherlock.Window";

        /// <summary>
        /// Неизвестная.
        /// </summary>
        public const int UNKNOWN = 0;

        /// <summary>
        /// Прервано.
        /// </summary>
        public const int INTERRUPTED = 1;

        /// <summary>
        /// Окно не готово к показу.
        /// </summary>
        public const int PREPARE_FAILED = 2;

        /// <summary>
        /// Окно уже показано.
        /// </summary>
        public const int WINDOW_IS_OPENED = 3;

        /// <summary>
        /// Окно имеет проблемы и может не отображаться.
        /// </summary>
        public const int WINDOW_CORRUPTED_OR_NOT_READY = 4;

        /// <summary>
        /// Ошибка получения данных окна.
        /// </summary>
        public const int WINDOW_DATA_NOT_LOADED = 5;

        /// <summary>
        /// Ошибка анимации.
        /// </summary>
        public const int ANIMATION_FAILED = 6;

        /// <summary>
        /// Цены продуктов недоступны.
        /// </summary>
        public const int PRODUCT_PRICES_NOT_AVAILABLE = 7;

        /// <summary>
        /// Экземпляр окна не установлен.
        /// </summary>
        public const int WINDOW_INSTANCE_IS_NOT_SET = 8;
    }
}
