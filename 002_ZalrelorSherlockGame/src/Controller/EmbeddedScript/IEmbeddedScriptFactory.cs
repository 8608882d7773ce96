using System;
using Zalrelor.Sherlock.Game.Model.EmbeddedScript;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.EmbeddedScript
{
    /// <summary>
    /// Фибрика встраиваемых сценариев.
    /// </summary>
    public interface IEmbeddedScriptFactory : IFactory, IDisposable
    {
        /// <summary>
        /// Создает встраиваемый сценарий.
        /// </summary>
        /// <param name="code">Код сценария.</param>
        [NotNull]
        IEmbeddedScript CreateEmbeddedScript([NotNull] string code);
    }
}
