/*
 * Creates empty task containers (parallels, sequences, holders, queues) and wraps a plain action
 * as a task; it keeps no state, so calls are independent and disposal does nothing.
 */
using System;
using Zalrelor.Sherlock.Support.Task;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.Application
{
    public class CommonTaskFactory : Factory, ICommonTaskFactory
    {
        #region Methods

        public ITaskParallels<object> CreateParallels()
        {
            return new TaskParallels();
        }

        /// <summary>
        /// The class constraint on the result type matches the generic sequence it builds; startup
        /// code uses object here.
        /// </summary>
        public ITaskSequence<TResultData> CreateSequence<TResultData>()
            where TResultData : class
        {
            return new TaskSequence<TResultData>();
        }

        public TaskHolder CreateHolder()
        {
            return new TaskHolder();
        }

        public TaskHolder<TData> CreateHolder<TData>()
            where TData : class
        {
            return new TaskHolder<TData>();
        }

        public ITaskQueue CreateQueue()
        {
            return new TaskQueue();
        }

        public ITask<object> CreateCall(Action action)
        {
            return new CallActionTask(action);
        }

        protected override void DoManagedDispose()
        {
        }

        #endregion
    }
}
