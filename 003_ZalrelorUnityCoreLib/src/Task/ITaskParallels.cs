using System;

namespace Zalrelor.UnityCoreLib.Task
{
    /// <summary>
    /// Composite task that runs its children side by side.
    /// </summary>
    public interface ITaskParallels<out TResultData> : ICompositeTask<TResultData>, IProgressTask<TResultData>, ITask<TResultData>, IDisposable where TResultData : class
    {
    }
}
