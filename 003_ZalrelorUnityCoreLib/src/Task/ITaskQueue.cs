/*
 * Queue that runs the tasks added to it and exposes the one running now. It can be paused, resumed
 * or aborted, and it has handlers for each child task's completion and for the queue's own
 * completion.
 */
using System;

namespace Zalrelor.UnityCoreLib.Task
{
    public interface ITaskQueue : IDisposable
    {
        bool isBusy { get; }

        bool isPaused { get; }

        ITask<object> current { get; }

        /// <param name="value">Task to execute in the queue</param>
        void Add(ITask<object> value);

        void AddOnCompleteQueueHandler(TaskQueueEventHandler handler);

        void RemoveOnCompleteQueueHandler(TaskQueueEventHandler handler);

        void AddChildCompleteHandler(TaskDidExecuteCallback<ITask<object>, object> handler);

        void RemoveChildCompleteHandler(TaskDidExecuteCallback<ITask<object>, object> handler);

        void Pause();

        void Resume();

        void Abort();
    }

    public delegate void TaskQueueEventHandler();
}
