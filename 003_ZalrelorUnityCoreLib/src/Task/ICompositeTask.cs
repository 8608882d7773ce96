/*
 * Task built from child tasks, each added with a weight that defaults to 1. It also has progress
 * reporting, a switch to keep going after a child error, and handlers that run when each child
 * completes.
 */
using System;

namespace Zalrelor.UnityCoreLib.Task
{
    public interface ICompositeTask<out TResultData> : IProgressTask<TResultData>, ITask<TResultData>, IDisposable where TResultData : class
    {
        uint size { get; }

        bool continueOnError { get; set; }

        void Add(ITask<object> value, float weight = 1f);

        void AddChildCompleteHandler(TaskDidExecuteCallback<ITask<object>, object> handler);

        void RemoveChildCompleteHandler(TaskDidExecuteCallback<ITask<object>, object> handler);
    }
}
