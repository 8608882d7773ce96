using System;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Dialog;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Dialog
{
    /// <summary>
    /// Фабрика задач обработки диалогов.
    /// </summary>
    public interface IDialogUnitTaskFactory : IFactory, IDisposable
    {
        /// <summary>
        /// Создает задачу обработки строки диалога.
        /// </summary>
        /// <param name="player">Игрок.</param>
        /// <param name="chapter">Глава.</param>
        /// <param name="line">Строка диалога.</param>
        /// <param name="isPlayAnimation">Разыгрывать анимацию?</param>
        [NotNull]
        ITask<object> CreateByLine([NotNull] IPlayer player,
            [NotNull] IChapter chapter,
            [NotNull] IDialogLine line,
            bool isPlayAnimation = true);

        /// <summary>
        /// Создает задачу старта диалога.
        /// </summary>
        /// <param name="dialog">Диалог.</param>
        [NotNull]
        ITask<object> CreateStartDialog([NotNull] IDialog dialog);

        /// <summary>
        /// Создает задачу окончания диалога.
        /// </summary>
        /// <param name="dialog">Диалог.</param>
        [NotNull]
        ITask<object> CreateEndDialog([NotNull] IDialog dialog);
    }
}
