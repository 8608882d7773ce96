using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Text
{
    /// <summary>
    /// Текст.
    /// </summary>
    public interface IUIText : IUIComponent
    {
        /// <summary>
        /// Текст.
        /// </summary>
        string text { get; set; }

        /// <summary>
        /// Цвет.
        /// </summary>
        Color color { set; get; }

        /// <summary>
        /// Получить размер шрифта.
        /// </summary>
        /// <returns>Размер.</returns>
        int GetFontSize();

        /// <summary>
        /// Установить размер шрифта.
        /// </summary>
        /// <param name="size">Размер.</param>
        void SetFontSize(int size);
    }
}
