using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using System;

namespace Zalrelor.Sherlock.Game.View.UI.Preloader
{
    /// <summary>
    /// Представление главного загрузочного экрана, шаг 2.
    /// </summary>
    public interface IMainLaunchScreenView : IPreloaderView
    {
        /// <summary>
        /// Триггер для старта.
        /// </summary>
        ITrigger launchTrigger { get; }

        /// <summary>
        /// Триггер для логина через facebook.
        /// </summary>
        ITrigger facebookLoginTrigger { get; }

        /// <summary>
        /// Состояние.
        /// </summary>
        MainLaunchScreenViewState state { get; set; }
    }

    /// <summary>
    /// Flags with one bit each; the two Facebook states are separate bits, so the code setting the
    /// state decides whether both may be set.
    /// </summary>
    [Flags]
    public enum MainLaunchScreenViewState
    {
        /// <summary>
        /// No bit set.
        /// </summary>
        None = 0,

        /// <summary>
        /// Не подключен к Facebook.
        /// </summary>
        FacebookNotConnected = 1 << 0,

        /// <summary>
        /// Подключен к Facebook.
        /// </summary>
        FacebookConnected = 1 << 1
    }
}
