/*
 * Contract for a task that runs once per Execute and reports through a result naming the task, its
 * data and any error. Completion callbacks can be registered for every run or passed once to
 * Execute. Interrupt stops a running task, and SetParent links it to an enclosing task.
 */
using System;

namespace Zalrelor.UnityCoreLib.Task
{
    public interface ITask<out TResultData> : IDisposable
    {
        ITask<object> parent { get; }

        ITaskResult<ITask<TResultData>, TResultData> result { get; }

        bool isExecuting { get; }

        bool isInterrupted { get; }

        void AddOnCompleteCallback(TaskDidExecuteCallback<ITask<TResultData>, TResultData> value);

        void RemoveOnCompleteCallback(TaskDidExecuteCallback<ITask<TResultData>, TResultData> value);

        void Execute(TaskDidExecuteCallback<ITask<TResultData>, TResultData> onComplete = null);

        void Interrupt();

        void SetParent(ITask<object> value);
    }

    public delegate void TaskDidExecuteCallback<in TTask, in TResultData>(ITaskResult<TTask, TResultData> result)
        where TTask : ITask<TResultData>;
}
