/*
 * Wraps a value in a task that calls Succeed as soon as it is executed. Dispose and interrupt do
 * nothing. The non-generic form fixes the result type to object and leaves the value at its
 * default, null.
 */
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Console.Command
{
    public class AutoCompleteTask<TResponseData> : global::Zalrelor.UnityCoreLib.Task.Task<TResponseData>
    {
        public AutoCompleteTask(TResponseData data = default)
        {
            predefinedResult = data;
        }

        protected override void DoManagedDispose() {}

        protected override void DoExecute()
        {
            Succeed();
        }

        protected override void DoInterrupt() {}
    }

    public class AutoCompleteTask : AutoCompleteTask<object>
    {
        public AutoCompleteTask() : base()
        {}
    }

}
