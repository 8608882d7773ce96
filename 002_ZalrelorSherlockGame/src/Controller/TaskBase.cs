/*
 * Base for game tasks that adds lifecycle bookkeeping on top of Task<TResultData>: building and
 * reporting errors, completing from a child task's outcome, tracking trigger callbacks,
 * registering with an update manager, and a one-shot setup flag. Trigger and update registrations
 * made while working are undone in OnComplete, and WillDispose drops whatever bookkeeping remains.
 * Child tasks started through ExecuteChildTaskAndComplete are recorded in a map keyed by the
 * child. AutoCompleteByChild later consults that map to finish this task with either the stored
 * success data or an error wrapping the child's error. Subclasses supply the error domain and log
 * section used by FailWith and Trace.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller
{
    /// <summary>
    /// Task base class.
    /// </summary>    
    public abstract class TaskBase<TResultData> : Task<TResultData>
    {
        /// <summary>
        /// Set once by SetupComplete; CheckIsSetupCompletedOrFail reads it to refuse work before
        /// setup has been marked.
        /// </summary>
        bool _setupCompleted;

        /// <summary>
        /// Created lazily on the first ExecuteChildTaskAndComplete. Each entry says how to complete
        /// this task when that child finishes, and AutoCompleteByChild removes the entry once it
        /// handles it.
        /// </summary>
        IDictionary<ITask<object>, ChildTaskData> _childrenData;
        /// <summary>
        /// Created lazily by AddTrigger; maps each trigger to the single callback registered on it
        /// so OnComplete can detach them all.
        /// </summary>
        IDictionary<ITrigger, TriggerDidExecuteCallback> _triggers;

        /// <summary>
        /// Non-null only between RegisterForUpdate and CancelUpdate; OnComplete and WillDispose
        /// check it to decide whether to unregister.
        /// </summary>
        private IUpdateManager _registerWithManager;

        /// <summary>
        /// Domain used by FailWith, FailWithException and child-failure data whenever no other
        /// domain is passed.
        /// </summary>
        protected abstract string errorDomain { get; }

        /// <summary>
        /// Log section that the single-argument Trace writes to.
        /// </summary>
        protected abstract LogSection defaultLogSection { get; }

        /// <summary>
        /// Завершена ли настройка задачи.
        /// </summary>
        protected bool isSetupCompleted { get { return _setupCompleted; } }

        /// <summary>
        /// Undoes the trigger and update registrations made while working, then traces a failed
        /// result unless ShouldTraceError filters it. Base completion runs only after all of this.
        /// </summary>
        protected override void OnComplete()
        {
            if (_triggers != null)
            {
                foreach (var pair in _triggers)
                {
                    pair.Key.RemoveTriggerCallback(pair.Value);
                }

                _triggers.Clear();
            }

            if (_registerWithManager != null)
            {
                this.CancelUpdate();
            }
            
            if (result.error != null && ShouldTraceError(result.error))
            {
                Trace("Failed with error: " + result.error);
            }

            base.OnComplete();
        }

        /// <summary>
        /// Нужно ли записывать ошибку при завершении.
        /// </summary>
        protected virtual bool ShouldTraceError([NotNull] IError error)
        {
            // Default traces every error; override to return false for errors that should complete
            // silently.
            return true;
        }

        /// <summary>
        /// Set error and complete task. Just like task complete phase.
        /// </summary> 
        protected void FailWith(int errorCode, string description, ILocalizedString message
            , IError parentError = null, Exception exception = null, IDictionary errorData = null, TResultData resultData = default(TResultData))
        {
            // Builds the error in this task's errorDomain and carries over the optional parent
            // error, exception and data. The message must be non-null because ToString is called
            // on it.
            Fail(new Zalrelor.UnityCoreLib.Core.Error.Error(this.errorDomain, errorCode, description, message.ToString(), parentError,
                exception, errorData), resultData);
        }

        protected void FailWith(string errDomain, int errorCode, string description, [NotNull] ILocalizedString message
            , IError parentError = null, Exception exception = null, IDictionary errorData = null, TResultData resultData = default(TResultData))
        {
            // Same as the overload above but with an explicit domain; AutoCompleteByChild and
            // CheckIsSetupCompletedOrFail use it to report errors outside errorDomain.
            Fail(new Zalrelor.UnityCoreLib.Core.Error.Error(errDomain, errorCode, description, message.ToString(), parentError,
                exception, errorData), resultData);
        }

        /// <summary>
        /// Set error from exception and complete task. Just like task complete phase.
        /// </summary>
        protected void FailWithException(int errorCode, string description, ILocalizedString message
            , Exception exception, TResultData resultData = default(TResultData))
        {
            this.FailWithException(this.errorDomain, errorCode, description, message, exception, resultData);
        }

        /// <summary>
        /// Set error from exception and complete task. Just like task complete phase.
        /// </summary>
        protected void FailWithException(string domain, int errorCode, string description, ILocalizedString message
            , Exception exception, TResultData resultData = default(TResultData))
        {
            // Logs a warning built by GetReason, shaped like "<TypeName>#FailWithException
            // <exception text>", and also writes a console line. A null exception is logged as
            // "null".
            ULog.Warn(this.GetReason(exception == null
                ? "null"
                : exception.ToString(), nameof(this.FailWithException)));
            System.Console.WriteLine("FailWithException: " + exception);

            // Unlike FailWith, no parent error or extra data is attached; only the exception is
            // wrapped.
            var error = new Zalrelor.UnityCoreLib.Core.Error.Error(domain, errorCode, description, message.ToString(), null,
                exception, null);
            this.Fail(error, resultData);
        }

        protected void FailByUserCancel(string description, ILocalizedString message = null, TResultData resultData = default(TResultData))
        {
            // Reports under TaskErrorCode.domain with USER_CANCELED regardless of this task's
            // errorDomain. A null message falls back to Lang.taskErrorUserCanceledFailedMsg.
            var error = new Zalrelor.UnityCoreLib.Core.Error.Error(TaskErrorCode.domain, TaskErrorCode.USER_CANCELED, description, 
                (message ?? Lang.taskErrorUserCanceledFailedMsg).ToString());
            this.Fail(error, resultData);
        }

        /// <summary>
        /// Set error from exception and complete task. Just like task complete phase. Work only in work phase.
        /// </summary>
        protected void SafeFailWithException(int errorCode, string description, ILocalizedString message
            , Exception exception = null, TResultData resultData = default(TResultData))
        {
            // Outside the working phase the call does nothing, so it can be invoked without first
            // checking whether the task has already completed.
            if (this.isWorkingPhase)
            {
                this.FailWithException(errorCode, description, message, exception, resultData);
            }
        }

        /// <summary>
        /// Выполнить дочернюю задачу и если она выполнится с ошибкой - выполнить и себя с ошибкой.
        /// </summary>
        /// <param name="value">Дочерняя задача.</param>
        /// <param name="childFailedErrorCode">Код ошибки если дочерний таск провалится с ошибкой.</param>
        /// <param name="errorDesc">Описание ошибки.</param>
        /// <param name="errorMessage">Сообщение об ошибке.</param>
        /// <param name="childFailedErrorDomain">Домен ошибки.</param>
        protected void ExecuteChildTaskAndComplete(ITask<object> value, int childFailedErrorCode, string errorDesc, ILocalizedString errorMessage, string childFailedErrorDomain = null)
        {
            // Uses predefinedResult as the success data, so a succeeding child completes this task
            // with that value.
            this.ExecuteChildTaskAndComplete(value, childFailedErrorCode, errorDesc, errorMessage, this.predefinedResult, childFailedErrorDomain);
        }

        /// <summary>
        /// Выполнить дочернюю задачу и если она выполнится с ошибкой - выполнить и себя с ошибкой.
        /// </summary>
        /// <param name="value">Дочерняя задача.</param>
        /// <param name="childFailedErrorCode">Код ошибки если дочерний таск провалится с ошибкой.</param>
        /// <param name="errorDesc">Описание ошибки.</param>
        /// <param name="errorMessage">Сообщение об ошибке.</param>
        /// <param name="succeedData">Результат при успешном выполнении задачи.</param>
        /// <param name="childFailedErrorDomain">Домен ошибки.</param>
        protected void ExecuteChildTaskAndComplete(ITask<object> value, int childFailedErrorCode, string errorDesc, ILocalizedString errorMessage, TResultData succeedData, string childFailedErrorDomain = null)
        {
            if (this._childrenData == null)
            {
                this._childrenData = new Dictionary<ITask<object>, ChildTaskData>();
            }
            
            // Registering the same child again overwrites its entry. The entry is stored before
            // ExecuteChildTask so that it already exists if the child reports back immediately;
            // otherwise AutoCompleteByChild would treat the child as unknown.
            this._childrenData[value] = new ChildTaskData(childFailedErrorDomain ?? this.errorDomain, childFailedErrorCode, errorMessage, errorDesc, succeedData);

            this.ExecuteChildTask(value, this.AutoCompleteByChild);
        }

        protected string GetReason(string message = null, [CallerMemberName] string callerMemberName = null)
        {
            // Example: for a task of type LoadTask called from Run with message "x", this yields
            // "LoadTask#Run x"; with a null message it yields just "LoadTask#Run".
            var r = this.GetType().Name + '#' + callerMemberName;

            if (message != null)
            {
                r += " " + message;
            }

            return r;
        }

        /// <summary>
        /// Disable auto dispose on complete.
        /// </summary>
        protected TTask DisableAutoDispose<TTask, TTaskResultData>(TTask task)
            where TTask : ITask<TTaskResultData>
        {
            // Only tasks implementing IAutoDisposableTask are changed; others pass through
            // untouched. The same instance is returned so the call can be used inline.
            if (task is IAutoDisposableTask<TTaskResultData> autoDisposable)
            {
                autoDisposable.manualDispose = true;
            }

            return task;
        }

        /// <summary>
        /// Disable auto dispose on complete.
        /// </summary>
        protected TTask DisableAutoDispose<TTask>(TTask task)
            where TTask : ITask<object>
        {
            // Shortcut for tasks whose result type is object.
            return this.DisableAutoDispose<TTask, object>(task);
        }

        /// <summary>
        /// Add trigger callback. Callbacks are removed when the task completes.
        /// </summary>
        protected void AddTrigger(ITrigger trigger, TriggerDidExecuteCallback callback)
        {
            // Если задача уже в фазе завершения - добавлять триггеры нельзя.
            if (!this.isWorkingPhase)
            {
                throw new InvalidOperationException("Task is not in working phase.");
            }

            if (_triggers == null)
            {
                _triggers = new Dictionary<ITrigger, TriggerDidExecuteCallback>();
            }
            else if (_triggers.ContainsKey(trigger))
            {
                // A trigger may hold only one callback. A different callback throws, while
                // repeating the same one only warns and is still re-registered with the trigger
                // below.
                if (_triggers[trigger] != callback)
                {
                    throw new ArgumentException("Trigger <" + trigger + "> already added.", nameof(trigger));
                }
                else
                {
                    ULog.Warn("Repeated add trigger <" + trigger + "> with same callback");
                }
            }

            // The tracking entry is written before subscribing; OnComplete later removes this
            // callback from the trigger.
            _triggers[trigger] = callback;
            trigger.AddTriggerCallback(callback);
        }

        protected void RemoveTrigger(ITrigger trigger, TriggerDidExecuteCallback callback)
        {
            // An unregistered trigger only causes a warning, yet RemoveTriggerCallback is still
            // called on it at the end.
            if (_triggers == null || !_triggers.ContainsKey(trigger))
            {
                ULog.Warn("Trigger <" + trigger + "> is not registered");
            }
            else
            {
                // A mismatched callback throws before anything is removed, leaving both the map
                // and the trigger unchanged.
                if (_triggers[trigger] != callback)
                {
                    throw new ArgumentException("Invalid callback for trigger <" + trigger + ">.", nameof(callback));
                }

                _triggers.Remove(trigger);
            }

            trigger.RemoveTriggerCallback(callback);
        }

        protected void RemoveTriggers([NotNull] TriggerDidExecuteCallback callback)
        {
            if (callback == null)
            {
                throw new ArgumentNullException(nameof(callback));
            }
            
            if (_triggers != null)
            {
                // Matching triggers are collected first because RemoveTrigger removes entries from
                // _triggers, which cannot change while it is being enumerated.
                var triggers = BufferUtils<ITrigger>.Get();
                foreach (var pair in _triggers)
                {
                    if (pair.Value == callback)
                    {
                        triggers.Add(pair.Key);
                    }
                }

                for (int i = 0, count = triggers.Count; i < count; ++i)
                {
                    this.RemoveTrigger(triggers[i], callback);
                }

                BufferUtils<ITrigger>.Clear(triggers);
            }
        }

        protected void RegisterForUpdate([NotNull] IUpdateManager manager, [CallerMemberName] string caller = null)
        {
            // Only tasks that implement IUpdatable can be handed to the manager.
            if (!(this is IUpdatable))
            {
                throw new InvalidOperationException("Task " + this.GetType().Name + " should implement IUpdatable");
            }

            // A second registration is logged as an error and ignored, so the first manager is
            // kept.
            if (_registerWithManager != null)
            {
                ULog.Error(this.GetType().Name + " - Repeated register for update. Caller: " + caller);
                return;
            }

            _registerWithManager = manager;
            manager.RegisterForUpdate(this as IUpdatable);
        }

        protected void CancelUpdate([CallerMemberName] string caller = null)
        {
            if (!(this is IUpdatable))
            {
                throw new InvalidOperationException("Task " + this.GetType().Name + " should implement IUpdatable");
            }

            var manager = _registerWithManager;
            if (manager == null)
            {
                ULog.Warn(this.GetType().Name + " - Try to cancel update without registration. Caller: " + caller);
                return;
            }

            // The field is cleared before the manager call, so this class treats the task as
            // unregistered even if that call throws.
            _registerWithManager = null;
            manager.CancelUpdate(this as IUpdatable);
        }

        protected void SetupComplete()
        {
            // Setup may be marked only once; a second call throws.
            if (_setupCompleted)
            {
                throw new InvalidOperationException("Setup already done");
            }

            _setupCompleted = true;
        }

        /// <returns>true if completed</returns>
        protected bool CheckIsSetupCompletedOrFail()
        {
            if (this.isSetupCompleted)
            {
                return true;
            }

            // Fails the task under CommonErrorCode.domain with SETUP_IS_REQUIRED and returns
            // false, so callers should stop their work right away.
            this.FailWith(CommonErrorCode.domain, CommonErrorCode.SETUP_IS_REQUIRED, this.GetType().Name + " hasn't been setup yet!",
                Lang.commonErrorSetupIsRequiredMsg);
            return false;
        }
        protected void Trace(string message)
        {
            // Uses the subclass's defaultLogSection.
            Trace(this.defaultLogSection, message);
        }

        /// <summary>
        /// Because of the Conditional attribute, calls and their argument evaluation are omitted
        /// unless DEBUG is defined.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        protected void DebugTrace(string message)
        {
            Trace(message);
        }

        protected void Trace(LogSection section, string message)
        {
            // Each line is prefixed by GetTracePrefix, for example "LoadTask - Failed with error:
            // ...".
            LogUtil.Trace(section, this.GetTracePrefix() + " - " + message);
        }

        protected virtual string GetTracePrefix()
        {
            // Can be overridden to add per-instance detail to trace lines; the default is the type
            // name.
            return this.GetType().Name;
        }

        protected override void WillDispose()
        {
            // Only the tracking maps are dropped here; trigger callbacks themselves are detached
            // in OnComplete. The update registration is cancelled here too if it is still active.
            _childrenData?.Clear();
            _childrenData = null;

            _triggers?.Clear();
            _triggers = null;

            if (_registerWithManager != null)
            {
                this.CancelUpdate();
            }

            base.WillDispose();
        }

        void AutoCompleteByChild(ITaskResult<ITask<object>, object> childResult)
        {
            // When the task is no longer working, the child's outcome is ignored and only its
            // entry is discarded.
            if (this.isWorkingPhase)
            {
                if (_childrenData != null && _childrenData.ContainsKey(childResult.task))
                {
                    var data = _childrenData[childResult.task];
                    _childrenData.Remove(childResult.task);

                    // The child's error becomes the parent error of this task's failure, which
                    // uses the domain, code and texts stored for that child.
                    if (childResult.error == null)
                    {
                        this.Succeed(data.succeedData);
                    }
                    else
                    {
                        this.FailWith(data.failedErrorDomain, data.failedErrorCode,
                            data.errorDesc, data.errorMessage, childResult.error);
                    }
                }
                else
                {
                    // A child that was not started through ExecuteChildTaskAndComplete, or whose
                    // entry was already consumed, fails this task with TaskErrorCode.UNKNOWN.
                    this.FailWith(TaskErrorCode.domain, TaskErrorCode.UNKNOWN, "Unknown child task: " + childResult.task, Lang.unknownErrorMsg);
                }
            }
            else
            {
                _childrenData?.Remove(childResult.task);
            }
        }

        /// <summary>
        /// Per-child completion settings captured by ExecuteChildTaskAndComplete: the error to
        /// report if the child fails and the result to succeed with otherwise.
        /// </summary>
        private struct ChildTaskData
        {
            internal readonly string              failedErrorDomain;
            internal readonly int                 failedErrorCode;
            internal readonly ILocalizedString errorMessage;
            internal readonly string              errorDesc;
            internal readonly TResultData         succeedData;

            public ChildTaskData(string failedErrorDomain, int failedErrorCode, ILocalizedString errorMessage,
                string errorDesc, TResultData succeedData) : this()
            {
                this.failedErrorDomain = failedErrorDomain;
                this.failedErrorCode  = failedErrorCode;
                this.errorMessage    = errorMessage;
                this.errorDesc       = errorDesc;
                this.succeedData     = succeedData;
            }
        }
    }


    /// <summary>
    /// Task base class without task result.
    /// </summary>
    public abstract class TaskBase : TaskBase<object>
    {
    }
}
