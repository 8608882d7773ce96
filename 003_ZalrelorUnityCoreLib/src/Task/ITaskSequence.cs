/*
 * Composite task that also exposes a front child and the child running now.
 */
using System;

namespace Zalrelor.UnityCoreLib.Task
{
    public interface ITaskSequence<out TResultData> : ICompositeTask<TResultData>, IProgressTask<TResultData>, ITask<TResultData>, IDisposable where TResultData : class
    {
        ITask<object> front { get; }

        ITask<object> current { get; }
    }
}
