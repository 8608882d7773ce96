/*
 * Task result that also names the task that produced it and says whether the outcome was an
 * interruption.
 */
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Result;

namespace Zalrelor.UnityCoreLib.Task
{
    public interface ITaskResult<out TTask, out TResultData> : IResult<TResultData>
        where TTask : ITask<TResultData>
    {
        bool isInterrupted { get; }

        TTask task { get; }
    }
}
