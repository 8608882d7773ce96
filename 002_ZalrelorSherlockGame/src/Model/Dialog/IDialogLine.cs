using Zalrelor.Sherlock.Game.Model.Animation;
using Zalrelor.Sherlock.Game.Model.Character;
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Dialog
{
    /// <summary>
    /// Реплика диалога
    /// </summary>
    public interface IDialogLine : IDialogUnit, IModel, IStringRepresentable
    {
        /// <summary>
        /// Персонаж реплики
        /// </summary>
        ICharacter character { get; }
        
        /// <summary>
        /// Анимация
        /// </summary>
        [CanBeNull]
        IEntityAnimation characterAnimation { get; }   

        /// <summary>
        /// Собеседник персонажа
        /// </summary>
        ICharacter collocutor { get; }

        /// <summary>
        /// Определенный в линии собеседник.
        /// </summary>
        [CanBeNull]
        ICharacter definedCollocutor { get; }

        /// <summary>
        /// Эмоция персонажа
        /// </summary>
        ICharacterEmotion emotion { get; }
        
        /// <summary>
        /// Эмоция собеседника
        /// </summary>
        ICharacterEmotion collocutorEmotion { get; }

        /// <summary>
        /// Текст локализациии
        /// </summary>
        string localizedText { get; }

        /// <summary>
        /// Локализованное имя персонажа
        /// </summary>
        string localizedCharacterName { get; }

        /// <summary>
        /// Диалог
        /// </summary>
        IDialog dialog { get; }
    }
}
