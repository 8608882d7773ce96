using System;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Input
{
    /// <summary>
    /// Editable text field that must be disposed when no longer used.
    /// </summary>
    public interface IUITextInput : IDisposableUIComponent
    {
        /// <summary>
        /// Current text of the field.
        /// </summary>
        string text { get; set; }

        /// <summary>
        /// Добавляет коллбек на изменение текста.
        /// </summary>
        /// <param name="value">Коллбек.</param>
        void AddChangeTextCallback([CanBeNull] Action<string> value);
        
        /// <summary>
        /// Удаляет коллбек на изменение текста.
        /// </summary>
        /// <param name="value">Коллбек.</param>
        void RemoveChangeTextCallback([CanBeNull] Action<string> value);
    }
}
