using Zalrelor.Sherlock.Game.Component.Manager;
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.View.UI.Window
{
    /// <summary>
    /// Шапка окна.
    /// </summary>
    public interface IUIWindowHeader : IDisposableUIComponent
    {
        /// <summary>
        /// Текст заголовка.
        /// </summary>
        string title { get; set; }

        /// <summary>
        /// Настраивает шапку окна.
        /// </summary>
        /// <param name="text">Заголовок.</param>
        /// <param name="state">Состояние отображения шапки окна.</param>
        void Setup([NotNull] string text, [CanBeNull] UIWindowHeaderState? state = null);
    }

    /// <summary>
    /// Состояние внешнего вида заголовка модального окна.
    /// </summary>
    public enum UIWindowHeaderState
    {
        /// <summary>
        /// Желтый фон.
        /// </summary>
        YellowHeader,

        /// <summary>
        /// Красный фон.
        /// </summary>
        RedHeader,
    }

    /// <summary>
    /// Look of a header, set in the Unity inspector: background sprite and text colour.
    /// </summary>
    [Serializable]
    internal struct UIWindowHeaderSetup
    {
        [UnityEngine.SerializeField]
        internal UnityEngine.Sprite background;

        [UnityEngine.SerializeField]
        internal UnityEngine.Color textColor;
    }
}
