using System.Collections;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Component
{
    /// <summary>
    /// Запускает и останавливает корутины.
    /// </summary>
    public interface ICoroutineRunner
    {
        /// <summary>
        /// Null when the engine does not start the routine.
        /// </summary>
        [CanBeNull]
        ICoroutine InvokeCoroutine([NotNull] IEnumerator routine);

        void InterruptCoroutine([NotNull] ICoroutine coroutine);
    }
}
