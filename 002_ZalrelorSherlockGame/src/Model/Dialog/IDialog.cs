using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;
using System.Collections.Generic;

namespace Zalrelor.Sherlock.Game.Model.Dialog
{
    /// <summary>
    /// Диалог.
    /// </summary>
    public interface IDialog : IModel
    {
        /// <summary>
        /// The lines in the order they were added. The list is read-only and changes only through
        /// AddLine.
        /// </summary>
        [NotNull]
        IReadOnlyList<IDialogLine> lines { get; }

        /// <summary>
        /// Добавить линию диалога.
        /// </summary>
        void AddLine([NotNull] IDialogLine line);

        /// <summary>
        /// Получить собеседника по линии диалога.
        /// </summary>
        Character.ICharacter GetCollocutor([NotNull] IDialogLine dialogLine);

        /// <summary>
        /// Получить эмоцию собеседника по линии диалога.
        /// </summary>
        ICharacterEmotion GetCollocutorEmotion([NotNull] IDialogLine dialogLine);
    }
}
