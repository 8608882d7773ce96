/*
 * Base for request services. Each instance owns one task queue, created from the common task
 * factory, and subclasses submit requests through EnqueueRequest. Before a task is queued it gets
 * three completion callbacks, registered in this order: the PreRequestResult hook, the caller's
 * handler if one is given, and the PostRequestResult hook. Disposal aborts and disposes the queue,
 * so queued requests do not outlive the service.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.Core
{
    /// <summary>
    /// Сервис.
    /// </summary>
    public abstract class Service : Disposable, IService
    {
        /// <summary>
        /// Owned by this service: created in the constructor, then aborted, disposed and cleared in
        /// WillDispose.
        /// </summary>
        private ITaskQueue _requestQueue;

        protected Service([NotNull] ICommonTaskFactory commonTaskFactory)
        {
            if (commonTaskFactory == null)
            {
                throw new ArgumentNullException(nameof(commonTaskFactory));
            }

            _requestQueue = commonTaskFactory.CreateQueue();
        }

        /// <summary>
        /// Поместить в очередь новый запрос.
        /// </summary>
        /// <param name="requestTask">Таск запроса.</param>
        /// <param name="onComplete">Обработчик получения результата.</param>
        /// <typeparam name="TResult">Тип результата.</typeparam>
        protected void EnqueueRequest<TResult>([NotNull] ITask<TResult> requestTask,
            [CanBeNull] DidComplete<TResult> onComplete)
            where TResult : class
        {
            if (requestTask == null)
            {
                throw new ArgumentNullException(nameof(requestTask));
            }

            // Registering the hooks around the caller's handler lets subclasses see each result
            // before and after the caller does, provided callbacks run in registration order.
            requestTask.AddOnCompleteCallback(PreResult);

            if (onComplete != null)
            {
                requestTask.AddOnCompleteCallback(onComplete.Invoke);
            }

            requestTask.AddOnCompleteCallback(PostResult);

            _requestQueue.Add(requestTask);
        }

        /// <summary>
        /// Поместить в очередь новый запрос.
        /// </summary>
        /// <param name="requestTask">Таск запроса.</param>
        /// <param name="onComplete">Обработчик получения результата.</param>
        protected void EnqueueRequest([NotNull] ITask<object> requestTask,
            [CanBeNull] DidComplete onComplete)
        {
            // Adapts an untyped handler to DidComplete<object> so both overloads share one
            // callback registration. A null handler stays null, so only the two hooks are
            // attached.
            EnqueueRequest(requestTask, onComplete != null ? new DidComplete<object>(onComplete.Invoke) : null);
        }

        /// <summary>
        /// Предварительная обработка результата запроса.
        /// </summary>
        protected virtual void PreRequestResult(ITaskResult<ITask<object>, object> result)
        {
        }

        /// <summary>
        /// Последующая обработка результата запроса.
        /// </summary>
        protected virtual void PostRequestResult(ITaskResult<ITask<object>, object> result)
        {
        }

        /// <summary>
        /// Prefixes the runtime type name, so a call from AuthService logs "AuthService - message"
        /// under the Service section.
        /// </summary>
        protected void Trace(string message) => LogUtil.Trace(LogSection.Service, $"{GetType().Name} - {message}");

        protected override void WillDispose()
        {
            // The null check and the reset make a second WillDispose call do nothing. Abort runs
            // before Dispose so pending requests are stopped before the queue is released.
            if (_requestQueue != null)
            {
                _requestQueue.Abort();
                _requestQueue.Dispose();
                _requestQueue = null;
            }
        }

        private void PreResult(ITaskResult<ITask<object>, object> result)
        {
            PreRequestResult(result);
        }

        private void PostResult(ITaskResult<ITask<object>, object> result)
        {
            PostRequestResult(result);
        }
    }
}
