using System;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.EmbeddedScript
{
    /// <summary>
    /// Контроллер встраиваемых сценариев.
    /// </summary>
    public interface IEmbeddedScriptController : IController, IDisposable
    {
        /// <summary>
        /// Must be called before any script is created, since the API factory comes from here.
        /// </summary>
        void Setup([NotNull] IEmbeddedScriptApiFactory embeddedScriptApiFactory);

        /// <summary>
        /// Создает задачу выполнения сценария.
        /// </summary>
        /// <param name="scriptCode">Код сценария.</param>
        ITask<object> CreateRunScript([NotNull] string scriptCode);

        /// <summary>
        /// Создает исполнитель сценариев.
        /// </summary>
        /// <param name="scriptCode">Код сценария.</param>
        [NotNull]
        IEmbeddedScriptRunner CreateRunner([NotNull] string scriptCode);
    }
}
