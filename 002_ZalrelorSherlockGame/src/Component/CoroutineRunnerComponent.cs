/*
 * Starts coroutines on its own GameObject, wrapping each Unity handle in UnityCoroutine or
 * returning null when none is made, and stops one by unwrapping it again.
 */
using System.Collections;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component
{
    public class CoroutineRunnerComponent : MonoBehaviour, ICoroutineRunner
    {
        public ICoroutine InvokeCoroutine(IEnumerator routine)
        {
            var coroutine = StartCoroutine(routine);
            return coroutine == null ? null : new UnityCoroutine(coroutine);
        }

        public void InterruptCoroutine(ICoroutine coroutine)
        {
            StopCoroutine(coroutine.ToCoroutine());
        }
    }
}
