/*
 * Base class for a task with a fixed lifecycle. Execute clears the result, marks the task as
 * executing and calls WillExecute, then the subclass's DoExecute. The subclass ends the run
 * through Succeed, Fail, CompleteWith or CompleteByChild, or an outside Interrupt calls
 * DoInterrupt and completes with an INTERRUPTED error. Every path leads into DoComplete. It
 * interrupts running children, clears the executing state, and calls the persistent callbacks and
 * then the one-shot callback from Execute. Last, it disposes the task unless manualDispose is set
 * or a callback started a new run.
 */
using System;
using System.Collections.Generic;

using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Callback;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Result;

namespace Zalrelor.UnityCoreLib.Task
{
    public abstract class Task<TResultData> : Disposable, IAutoDisposableTask<TResultData>
    {
        /// <summary>
        /// Every child started through ExecuteChildTask is kept until dispose, so completion can
        /// interrupt running children and disposal can dispose all of them.
        /// </summary>
        private IList<ITask<object>> _children;
        private ITask<object> _parent;

        private int _executionCount;
        private bool _manualDispose;
        /// <summary>
        /// True only while the persistent completion callbacks run; Execute checks it and refuses
        /// to restart from inside them.
        /// </summary>
        private bool _isOnCompleteCallbacksInvoking;

        private ITaskResult<ITask<TResultData>, TResultData> _result;
        private CallbackList<TaskDidExecuteCallback<ITask<TResultData>, TResultData>> _onCompleteCallback;
        /// <summary>
        /// One-shot callback from the latest Execute; it is cleared before being called, so a
        /// callback that re-executes can install a new one.
        /// </summary>
        private TaskDidExecuteCallback<ITask<TResultData>, TResultData> _executeOnCompleteCallback;

        private bool _isExecuting;
        private bool _isCompleting;
        private bool _isInterrupting;

        public ITask<object> parent { get { return _parent; } }

        public ITaskResult<ITask<TResultData>, TResultData> result { get { return _result; } }

        public bool isExecuting { get { return _isExecuting; } }

        /// <summary>
        /// False before the first completion and for the whole of each new run, since Execute
        /// clears the result.
        /// </summary>
        public bool isInterrupted { get { return result?.isInterrupted ?? false; } }

        public bool manualDispose { get { return _manualDispose; } set { _manualDispose = value; } }

        protected int executionCount { get { return _executionCount; } }

        protected bool isInterrupting { get { return _isInterrupting; } }

        protected bool isCompleting { get { return _isCompleting; } }

        /// <summary>
        /// Data that the parameterless Succeed reports. DoComplete resets it to default on every
        /// completion, so it has to be set again for each run.
        /// </summary>
        protected TResultData predefinedResult { get; set; }

        /// <summary>
        /// True from Execute until Interrupt or completion begins; used to ignore child completions
        /// that arrive while this task is already finishing.
        /// </summary>
        protected bool isWorkingPhase { get { return isExecuting && !isInterrupting && !isCompleting; ; } }

        /// <summary>
        /// The list ignores duplicates, so a delegate registered twice is still called once per
        /// completion.
        /// </summary>
        public void AddOnCompleteCallback(TaskDidExecuteCallback<ITask<TResultData>, TResultData> value)
        {
            if (value == null)
                return;

            if (this._onCompleteCallback == null)
                this._onCompleteCallback = new CallbackList<TaskDidExecuteCallback<ITask<TResultData>, TResultData>>();

            this._onCompleteCallback.Add(value);
        }

        public void RemoveOnCompleteCallback(TaskDidExecuteCallback<ITask<TResultData>, TResultData> value)
        {
            if (value == null)
                return;

            this._onCompleteCallback?.Remove(value);
        }

        public void Execute(TaskDidExecuteCallback<ITask<TResultData>, TResultData> onComplete = null)
        {
            // A task may run again after it completes, because DoComplete clears _isExecuting
            // before any callback. The one-shot callback may restart it; the persistent ones may
            // not.
            if (this._isExecuting)
                throw new InvalidOperationException("Attempt to execute during execution!");

            if (this._isOnCompleteCallbacksInvoking)
                throw new InvalidOperationException($"Attempt to execute a task during its callback invocation!");

            this._result = null;
            this._executionCount++;
            this._isExecuting = true;
            this._executeOnCompleteCallback = onComplete;

            this.WillExecute();
            // DoExecute may complete synchronously, so by the time Execute returns the task may
            // already have run its callbacks and been disposed.
            this.DoExecute();
        }

        protected abstract void DoExecute();

        protected virtual void WillExecute() { }

        /// <summary>
        /// Throws for a task that is not running; a second Interrupt during the first one returns
        /// quietly.
        /// </summary>
        public void Interrupt()
        {
            if (!this._isExecuting)
                throw new InvalidOperationException("Attempt to interrupt a task that is not executing!");

            if (this._isInterrupting)
                return;

            this._isInterrupting = true;

            // DoInterrupt runs with isInterrupting set, so isWorkingPhase is false and a child
            // finishing during it does not auto-complete this task.
            this.DoInterrupt();

            var error = new Error(TaskErrorCode.domain, TaskErrorCode.INTERRUPTED, "Interrupt", null);
            var result = new TaskResult<ITask<TResultData>, TResultData>(this, error);

            // The INTERRUPTED code in the task domain is what makes result.isInterrupted true.
            this.CompleteWith(result);
        }

        protected abstract void DoInterrupt();

        public void SetParent(ITask<object> value)
        {
            this._parent = value;
        }

        public override string ToString()
        {
            return "Task{isExecuting=" + this.isExecuting
                + ", isInterrupted=" + this.isInterrupted
                + ", result=" + (this.result != null ? this.result.ToString() : "null")
                + "}";
        }

        #region Complete
        protected virtual void OnComplete() { }
        protected virtual void OnChildTaskComplete(ITaskResult<ITask<object>, object> childResult) { }
        #endregion Complete

        #region Dispose    
        protected override void WillDispose()
        {
            base.WillDispose();

            // Auto-dispose in DoComplete runs after _isExecuting is cleared, so it passes this
            // check; disposing from inside a running task throws.
            if (this._isExecuting)
                throw new InvalidOperationException("Attempt to dispose an executing task!");
        }

        protected override void DoDispose()
        {
            if (this._children != null)
            {
                var children = this._children;
                this._children = null;
                for (int i = 0, len = children.Count; i < len; i++)
                    children[i].Dispose();
            }
            this._parent = null;

            this._result = null;
            this._isExecuting = false;
            this._manualDispose = false;
            this._executionCount = 0;

            this.predefinedResult = default(TResultData);

            // Disposing the callback list throws if it is mid-invocation; auto-dispose runs only
            // after that invocation has ended.
            this._onCompleteCallback?.Dispose();
            this._onCompleteCallback = null;

            this._executeOnCompleteCallback = null;
            this._isOnCompleteCallbacksInvoking = false;

            base.DoDispose();
        }
        #endregion Dispose

        /// <summary>
        /// Records the child once, links it to this task and starts it with a combined callback.
        /// OnChildTaskComplete runs first and the caller's onComplete second; a null onComplete
        /// leaves only the first.
        /// </summary>
        protected void ExecuteChildTask<TChildData>(ITask<TChildData> value, TaskDidExecuteCallback<ITask<TChildData>, TChildData> onComplete = null) where TChildData : class
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            if (this._children == null)
            {
                this._children = new List<ITask<object>>();
                this._children.Add(value);
            }
            else if (!this._children.Contains(value))
                this._children.Add(value);

            // The cast relies on ITask covariance, so it yields this task only when TResultData is
            // a reference type; otherwise the child's parent is set to null.
            value.SetParent(this as ITask<object>);
            // OnChildTaskComplete takes an object-typed result. Covariance of ITaskResult and the
            // class constraint on TChildData let that method stand in as the child's typed
            // callback.
            value.Execute(new TaskDidExecuteCallback<ITask<TChildData>, TChildData>(this.OnChildTaskComplete) + onComplete);
        }

        /// <summary>
        /// As soon as the child finishes, this task completes with the child's error and default
        /// data, unless it is already finishing.
        /// </summary>
        protected void ExecuteChildTaskAndComplete(ITask<object> value)
        {
            this.ExecuteChildTask(value, this.AutoCompleteByChild);
        }

        private void AutoCompleteByChild(ITaskResult<ITask<object>, object> childResult)
        {
            // Example: when DoComplete interrupts a running child, that child's completion arrives
            // here while _isCompleting is still true, so it is ignored and this task does not
            // complete twice.
            if (!this.isWorkingPhase)
                return;

            this.CompleteByChild(childResult);
        }

        protected void CompleteWith(ITaskResult<ITask<TResultData>, TResultData> value)
        {
            this._result = value;
            this.DoComplete();
        }

        protected void CompleteByChild(ITaskResult<ITask<object>, object> childResult, TResultData data = default(TResultData))
        {
            // The child's own data is dropped and replaced by data; only the child's error or
            // interruption carries over.
            this.CompleteByChild(childResult, childData => data);
        }

        protected void CompleteByChild<TChildResultData>(ITaskResult<ITask<TChildResultData>, TChildResultData> childResult, Func<TChildResultData, TResultData> convert)
        {
            if (convert == null)
                throw new ArgumentNullException(nameof(convert));

            // An interrupted child becomes an OUTSIDE_INTERRUPTED error with the child's error as
            // its parent. This task's result is then a failure but is not marked interrupted. Any
            // other child error passes through unchanged, and no error means success.
            var error = childResult.isInterrupted
                ? new Error(TaskErrorCode.domain, TaskErrorCode.OUTSIDE_INTERRUPTED,
                    "Child task execution has been interrupted some how.", null, childResult.error)
                : childResult.error;

            var result = new TaskResult<ITask<TResultData>, TResultData>(this, convert(childResult.data), error);

            this.CompleteWith(result);
        }

        protected void CompleteByChild(ITaskResult<ITask<TResultData>, TResultData> childResult)
        {
            // Copies data and error but binds the result to this task. A child's INTERRUPTED error
            // passes through as it is, so unlike the converting overload, this result reads as
            // interrupted.
            this.CompleteWith(new TaskResult<ITask<TResultData>, TResultData>(this, childResult.data, childResult.error));
        }

        protected void Succeed()
        {
            this.Succeed(this.predefinedResult);
        }

        protected void Succeed(TResultData data)
        {
            this._result = new TaskResult<ITask<TResultData>, TResultData>(this, data);
            this.DoComplete();
        }

        protected void Fail(IError error, TResultData data = default(TResultData))
        {
            // A null error would make the result look like a success, so it is rejected.
            if (error == null)
                throw new ArgumentNullException(nameof(error));

            this._result = new TaskResult<ITask<TResultData>, TResultData>(this, data, error);
            this.DoComplete();
        }

        private void DoComplete()
        {
            // Stops a second completion from inside OnComplete or a callback before the flags
            // below are cleared.
            if (this._isCompleting)
                throw new InvalidOperationException("Attempt to complete a task that is completing!");

            this._isCompleting = true;

            if (!this._isExecuting)
                throw new InvalidOperationException("Attempt to complete a task that is not executing!");

            if (this._result == null)
                throw new ArgumentNullException(nameof(_result));

            // The result already holds the data, so predefinedResult can be reset for the next
            // run.
            this.predefinedResult = default(TResultData);

            // OnComplete sees the final result while the task still counts as executing and
            // completing.
            this.OnComplete();

            // Немедленно прерываем дочерние таски
            if (this._children != null)
            {
                var children = this._children;
                for (int i = 0, len = children.Count; i < len; i++)
                {
                    var child = children[i];
                    if (child.isExecuting)
                        child.Interrupt();
                }
            }

            // The flags are cleared before any callback runs, so callbacks see a finished task and
            // the one-shot callback may call Execute again.
            this._isExecuting = false;
            this._isInterrupting = false;
            this._isCompleting = false;

            this._isOnCompleteCallbacksInvoking = true;
            // Persistent callbacks run first, in registration order, and each receives the same
            // result.
            this._onCompleteCallback?.Invoke(this.InvokeCallback);
            this._isOnCompleteCallbacksInvoking = false;

            // Taken and cleared before the call, so if the callback re-executes with a new
            // callback, that one is kept for the new run.
            var onComplete = this._executeOnCompleteCallback;
            this._executeOnCompleteCallback = null;
            onComplete?.Invoke(this._result);

            // Skipped when manualDispose is set or when a callback has started a new run. After
            // disposal the result property reads null, so callbacks should keep the result they
            // were given.
            if (!this._manualDispose && !this._isExecuting)
                this.Dispose();
        }

        private void InvokeCallback(TaskDidExecuteCallback<ITask<TResultData>, TResultData> taskDidExecuteCallback)
        {
            taskDidExecuteCallback(this._result);
        }
    }

}
