using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component
{
    /// <summary>
    /// Корутина.
    /// </summary>
    public interface ICoroutine
    {
        /// <summary>
        /// The engine handle, for stopping or yielding on it.
        /// </summary>
        Coroutine ToCoroutine();
    }
}
