using System;
using Zalrelor.Sherlock.Game.Model.Animation;
using Zalrelor.Sherlock.Game.Model.Character;
using Zalrelor.Sherlock.Game.Model.Dialog;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Dialog
{
    /// <summary>
    /// Фабрика диалогов.
    /// </summary>
    public interface IDialogFactory : IFactory, IDisposable
    {
        /// <summary>
        /// Создает строку диалога.
        /// </summary>
        /// <param name="dialog">Диалог.</param>
        /// <param name="character">Говорящий.</param>
        /// <param name="characterAnimation">Анимация говорящего.</param>
        /// <param name="emotion">Индекс эмоции.</param>
        /// <param name="localizedText">Реплика.</param>
        /// <param name="collocutor">Собеседник.</param>
        /// <param name="localizedCharacterName">Имя для отображения.</param>
        /// <param name="collocutorCharacterEmotion">Индекс эмоции собеседника.</param>
        [NotNull]
        IDialogLine CreateDialogLine([NotNull] IDialog dialog,
            [NotNull] ICharacter character,
            [CanBeNull] IEntityAnimation characterAnimation,
            [NotNull] ICharacterEmotion emotion,
            [NotNull] string localizedText,
            ICharacter collocutor = null,
            string localizedCharacterName = null,
            ICharacterEmotion collocutorCharacterEmotion = null);

        /// <summary>
        /// Создает диалог.
        /// </summary>
        [NotNull]
        IDialog CreateDialog();

        /// <summary>
        /// Создает эмоцию диалога.
        /// </summary>
        /// <param name="emotionUid">UID эмоции в диалоге.</param>
        [NotNull]
        ICharacterEmotion CreateEmotion([NotNull] string emotionUid);
    }
}
