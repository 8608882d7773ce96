using System;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.EmbeddedScript
{
    /// <summary>
    /// Исполнитель встроенного сценария.
    /// </summary>
    public interface IEmbeddedScriptRunner : IDisposable
    {
        /// <summary>
        /// Создает задачу инициализации скрипта.
        /// </summary>
        [NotNull]
        ITask<object> Init();

        /// <summary>
        /// Создает задачу вызова функции скрипта.
        /// </summary>
        /// <param name="funcName">Имя функции, которую необходимо вызвать.</param>
        [NotNull]
        ITask<object> Call([NotNull] string funcName);

        /// <summary>
        /// Получает данные расследования из скриптов.
        /// </summary>
        [NotNull]
        InvestigationData GetInvestigationData();

        /// <summary>
        /// Получает данные главы из скриптов.
        /// </summary>
        [NotNull]
        ChapterData GetChapterData();
    }
}
