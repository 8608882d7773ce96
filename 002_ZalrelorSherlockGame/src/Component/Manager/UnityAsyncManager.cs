/*
 * Creates Unity WaitForSeconds instructions through IAsyncManager, so coroutine waits can be made
 * via an interface.
 */
using System.Diagnostics.CodeAnalysis;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.Manager {
    [ExcludeFromCodeCoverage]
    public class UnityAsyncManager : IAsyncManager {
        public YieldInstruction WaitForSeconds(float seconds) {
            return new WaitForSeconds(seconds);
        }
    }
}
