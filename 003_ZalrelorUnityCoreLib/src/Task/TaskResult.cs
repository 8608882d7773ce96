/*
 * Result of a task run that keeps a reference to the task that produced it. isInterrupted is
 * worked out from the error rather than stored. It is true only for an error in the task domain
 * with the INTERRUPTED code, so OUTSIDE_INTERRUPTED, used when a child was interrupted, reads as a
 * plain failure.
 */
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Result;

namespace Zalrelor.UnityCoreLib.Task
{
    public class TaskResult<TTask, TResultData> : Result<TResultData>, ITaskResult<TTask, TResultData>
        where TTask : class, ITask<TResultData>
    {
        private readonly TTask _task;

        public TaskResult(TTask task, TResultData data, IError error = null) : base(data, error)
        {
            this._task = task;
        }

        public TaskResult(TTask task, IError error = null) : base(error)
        {
            this._task = task;
        }

        public bool isInterrupted => this.error != null && this.error.domain == TaskErrorCode.domain && this.error.code == TaskErrorCode.INTERRUPTED;

        public TTask task => this._task;

        /// <summary>
        /// Prints only the task's type name, which avoids recursing into Task.ToString, whose
        /// output includes this result.
        /// </summary>
        public override string ToString()
        {
            return "TaskResult{data=" + (this.data?.ToString() ?? "null")
                + ", error=" + (this.error?.ToString() ?? "null")
                + ", isHandled=" + this.isHandled
                + ", task=" + (this._task != null ? this._task.GetType().Name : string.Empty)
                + "}";
        }
    }
}
