using System;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Error;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Window
{
    /// <summary>
    /// Popup window: alpha and scale can be animated, and it must be disposed.
    /// </summary>
    public interface IUIWindow : IDisposableUIComponent, IAlphaObject, IScaleObject
    {
        /// <summary>
        /// Which window this is.
        /// </summary>
        SherlockWindow window { get; }
        /// <summary>
        /// Current lifecycle stage, as listed in WindowState.
        /// </summary>
        WindowState state { get; }
        /// <summary>
        /// Sound played for the window.
        /// </summary>
        SoundEffect sound { get; }

        /// <summary>
        /// Sets the window up.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Callbacks run with the window once it is fully shown.
        /// </summary>
        void AddShownCallback([CanBeNull] Action<IUIWindow> value);
        void RemoveShownCallback([CanBeNull] Action<IUIWindow> value);

        /// <summary>
        /// Callbacks run with the window when its close button is pressed.
        /// </summary>
        void AddCloseButtonCallback([CanBeNull] Action<IUIWindow> value);
        void RemoveCloseButtonCallback([CanBeNull] Action<IUIWindow> value);

        /// <summary>
        /// Показать окно.
        /// </summary>
        void WillShow();

        /// <summary>
        /// Окно полностью показалось.
        /// </summary>
        void OnShown();

        /// <summary>
        /// Окно закрывается.
        /// </summary>
        void WillClose();

        /// <summary>
        /// Окно закрылось и его результат был получен.
        /// </summary>
        void OnClosed();

        /// <summary>
        /// Закрыть окно.
        /// </summary>
        /// <param name="error">Ошибка (null - успешно).</param>
        void Close([CanBeNull] IError error = null);
    }

    /// <summary>
    /// <para>Window UI-компонент с генерируемыми данными по завершении.</para>
    /// </summary>
    public interface IUIWindow<TCloseData> : IUIWindow
    {
        /// <summary>
        /// <para>Добавить обработчик, вызываемый, когда окно закроется</para>
        /// </summary>
        /// <param name="value">Обработчик</param>
        void AddClosedCallback([CanBeNull] Zalrelor.UnityCoreLib.Core.Result.DidComplete<TCloseData> value);

        /// <summary>
        /// <para>Удалить обработчик, вызываемый, когда окно закроется</para>
        /// </summary>
        /// <param name="value">Обработчик</param>
        void RemoveClosedCallback([CanBeNull] Zalrelor.UnityCoreLib.Core.Result.DidComplete<TCloseData> value);

        /// <summary>
        /// Закрыть окно.
        /// </summary>
        /// <param name="closeData">Данные, возвращаемые вызвавшему окно.</param>
        /// <param name="error">Ошибка (null - успешно).</param>
        void Close(TCloseData closeData, [CanBeNull] IError error = null);
    }


    /// <summary>
    /// Представление окна.
    /// </summary>
    [Obsolete("Use IUIWindow")]
    public interface IWindowView : IView
    {
        /// <summary>
        /// Members of the obsolete window view; new windows use IUIWindow.
        /// </summary>
        void Show(OnCloseWindowCallback onCloseWindowCallback = null);
        void Close();
        void AddOnCloseViewCallback(OnCloseWindowCallback onCloseWindowCallback);
        void RemoveOnCloseViewCallback(OnCloseWindowCallback onCloseWindowCallback);
    }


    /// <summary>
    /// Обратный вызов, срабатывающий при закрытии View.
    /// </summary>
    [Obsolete("IWindowView is obsolete")]
    public delegate void OnCloseWindowCallback(IWindowView view);

    /// <summary>
    /// Identifies each kind of window. Members have no explicit values, so their numbers follow
    /// declaration order; if these numbers are saved or serialized anywhere, add new members only
    /// at the end.
    /// </summary>
    public enum SherlockWindow
    {
        Alert,
        Bank,
        Lives,
        InputMouseName,
        InviteFriends,
        StartLevel,
        LevelGoalsPopup,
        EndLevelPopup,
        ExitLevel,
        ActionTimerComplete,
        AddMoves,
        Newspaper,
        Notebook,
        InvestigationReward,
        Prize,
        BoosterPurchase,
        EnableNotify,
        Settings,
        NotEnoughStars,
        StarsPopup,
        Tutorial,
        BugReporting,
        RateApp,
    }

    /// <summary>
    /// Stages of a window, in order: None before opening, then Opening, Opened, Closing and Closed.
    /// </summary>
    public enum WindowState
    {
        None,
        Opening,
        Opened,
        Closing,
        Closed,
    }
}
