/*
 * Task base that tracks a progress value in the range 0..1 and notifies registered listeners when
 * it changes. Progress is forced to 0 with a notification when execution starts, and to 1 when it
 * completes. In between, subclasses set it directly or mirror a child task through ProgressByTask,
 * which subscribes to the child's progress and unsubscribes when the child completes. Repeated
 * values within a small tolerance are not reported. A non-generic variant fixes the result type to
 * object.
 */
using System;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Callback;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller
{
    /// <summary>
    /// Класс таска с поддержкой колбека прогресса
    /// </summary>
    public abstract class ProgressTaskBase<TResultData> : TaskBase<TResultData>, IProgressTask<TResultData>
    {
        /// <summary>
        /// Прогресс
        /// </summary>
        private float _progress;

        /// <summary>
        /// Колбеки изменения прогресса
        /// </summary>
        private CallbackList<TaskProgressChangedCallback<TResultData>> _progressChangedCallback;

        /// <summary>
        /// Прогресс
        /// </summary>
        public float progress => _progress;
        
        /// <summary>
        /// Null callbacks are ignored, and the list is created on the first registration.
        /// </summary>
        public void AddOnProgressChangedCallback(TaskProgressChangedCallback<TResultData> value)
        {
            if (value == null) return;
            
            if (_progressChangedCallback == null) _progressChangedCallback = new CallbackList<TaskProgressChangedCallback<TResultData>>();
            _progressChangedCallback.Add(value);
        }

        public void RemoveOnProgressChangedCallback(TaskProgressChangedCallback<TResultData> value)
        {
            if (value != null) _progressChangedCallback?.Remove(value);
        }

        /// <summary>
        /// A null child is ignored. Child values pass through the same range check and tolerance as
        /// SetProgress.
        /// </summary>
        protected void ProgressByTask<TData>([CanBeNull] IProgressTask<TData> task) where TData : class
        {
            if (task != null)
            {
                task.AddOnProgressChangedCallback(SetProgressByTask);
                // Registered so that the child's progress stops feeding this task once the child
                // completes.
                task.AddOnCompleteCallback(RemoveProgressCallbackOnComplete);
            }
        }

        protected void SetProgress(float value)
        {
            SetProgress(value, false);
        }

        protected override void WillExecute()
        {
            base.WillExecute();
            
            // Forced so listeners hear 0 at every start, even if progress is already 0.
            SetProgress(0, true);
        }
        
        protected override void OnComplete()
        {
            base.OnComplete();
            
            // Forced so listeners always receive the final 1, even when a child already reported
            // it.
            SetProgress(1, true);
        }

        protected override void DoDispose()
        {
            base.DoDispose();

            // Progress and listeners are dropped, so later progress changes notify nobody.
            _progress = 0;
            _progressChangedCallback?.Dispose();
            _progressChangedCallback = null;
        }
        
        private void SetProgress(float value, bool forceNotify)
        {
            // NaN fails both comparisons, so it needs its own check. Out-of-range values throw
            // rather than being clamped.
            if (value < 0 || value > 1 || float.IsNaN(value))
                throw new ArgumentOutOfRangeException(nameof(value), value, "Progress expected to be in range 0..1");
            
            // Unforced changes of at most 0.0001 are skipped. From 0.5, setting 0.50005 keeps 0.5
            // and notifies nobody, while setting 0.5002 is stored and reported.
            if (!forceNotify && Math.Abs(_progress - value) <= 0.0001) return;
            
            _progress = value;

            // Each listener receives this task and the new value.
            _progressChangedCallback?.Invoke(InvokeProgressChangedCallback);
        }

        private void InvokeProgressChangedCallback(TaskProgressChangedCallback<TResultData> callback)
        {
            callback(this, _progress);
        }
        
        private void SetProgressByTask<TData>(IProgressTask<TData> task, float value) where TData : class
        {
            SetProgress(value);
        }

        private void RemoveProgressCallbackOnComplete<TData>(ITaskResult<ITask<TData>, TData> taskResult) where TData : class
        {
            (taskResult.task as IProgressTask<TData>)?.RemoveOnProgressChangedCallback(SetProgressByTask);
        }
    }
    
    public abstract class ProgressTaskBase : ProgressTaskBase<object>
    {
    }
}
