/*
 * Task that exposes a progress value and calls registered callbacks with the task and the new
 * progress; the delegate below is that callback type.
 */
using System;

namespace Zalrelor.UnityCoreLib.Task
{
    public interface IProgressTask<out TResultData> : ITask<TResultData>, IDisposable
    {
        float progress { get; }

        void AddOnProgressChangedCallback(TaskProgressChangedCallback<TResultData> value);

        void RemoveOnProgressChangedCallback(TaskProgressChangedCallback<TResultData> value);
    }

    public delegate void TaskProgressChangedCallback<in TResultData>(IProgressTask<TResultData> task, float progress);
}
