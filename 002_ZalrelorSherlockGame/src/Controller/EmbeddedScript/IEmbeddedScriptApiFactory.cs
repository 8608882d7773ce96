/*
 * Builds an IEmbeddedScriptApi bound to a given task sequence; both the sequence and the result
 * are annotated as non-null.
 */
using System;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.EmbeddedScript
{
    public interface IEmbeddedScriptApiFactory : IFactory, IDisposable
    {
        /// <summary>
        /// Создает API.
        /// </summary>
        /// <param name="sequence">Контроллер задач.</param>
        [NotNull]
        IEmbeddedScriptApi CreateApi([NotNull] ITaskSequence<object> sequence);
    }
}
