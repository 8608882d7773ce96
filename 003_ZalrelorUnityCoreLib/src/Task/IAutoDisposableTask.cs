/*
 * Task with a manualDispose switch, which Task reads to decide whether to dispose itself after
 * completing.
 */
using System;

namespace Zalrelor.UnityCoreLib.Task
{
    public interface IAutoDisposableTask<out TResultData> : ITask<TResultData>, IDisposable
    {
        bool manualDispose { get; set; }
    }
}
