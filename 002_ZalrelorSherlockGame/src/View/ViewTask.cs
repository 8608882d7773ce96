/*
 * Base for tasks that produce a TResultData result and may run coroutines through an optional
 * runner. When there is no runner, StartCoroutine returns null and StopCoroutine does nothing.
 * Disposal drops the runner, after which coroutine calls do nothing.
 */
using System.Collections;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller;
using JetBrains.Annotations;
using Logger = Zalrelor.UnityCoreLib.Core.Logger.ULog;

namespace Zalrelor.Sherlock.Game.View
{
    public abstract class ViewTask<TResultData> : TaskBase<TResultData>
        where TResultData : class
    {
        protected const float TOLERANCE = 0.016666668f;
        
        protected ICoroutineRunner _coroutineRunner;
        
        protected ViewTask(ICoroutineRunner coroutineRunner = null)
        {
            this._coroutineRunner = coroutineRunner;
        }

        /// <summary>
        /// Callers must handle a null result when no runner was given or after disposal.
        /// </summary>
        [CanBeNull] protected ICoroutine StartCoroutine(IEnumerator routine) => _coroutineRunner?.InvokeCoroutine(routine);
        protected void StopCoroutine(ICoroutine coroutine) => _coroutineRunner?.InterruptCoroutine(coroutine);
        
        protected override void DoManagedDispose()
        {
            _coroutineRunner = null;
        }
    }
}
