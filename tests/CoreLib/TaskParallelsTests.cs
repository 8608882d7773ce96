/*
 * Tests of TaskParallels, which starts all its children together and reports a single result. The
 * children are ManualTask objects that keep running until a test finishes or fails them. The tests
 * cover completion in any order, failure with and without continueOnError, and executing the same
 * instance a second time.
 */
using Xunit;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Task;

namespace Sherlock.Tests.CoreLib
{
    public class TaskParallelsTests
    {
        /// <summary>A child that runs until the test finishes or fails it.</summary>
        internal sealed class ManualTask : Task<object>
        {
            /// <summary>
            /// Set by DoInterrupt, so a test can tell that the parent interrupted this child.
            /// </summary>
            public bool interrupted;

            public void Finish() => Succeed("done");

            public void FailWith(string description) => Fail(new Error("test", 5, description, null));

            /// <summary>
            /// Doing nothing here keeps the task executing after Execute until Finish or FailWith
            /// is called.
            /// </summary>
            protected override void DoExecute() { }

            protected override void DoInterrupt() => interrupted = true;

            protected override void DoManagedDispose() { }
        }

        [Fact]
        public void RunsAllChildrenAtOnceAndSucceedsWhenTheLastCompletes()
        {
            var a = new ManualTask();
            var b = new ManualTask();
            var c = new ManualTask();
            var parallels = new TaskParallels<object>();
            parallels.Add(a);
            parallels.Add(b);
            parallels.Add(c);

            ITaskResult<ITask<object>, object> result = null;
            parallels.Execute(r => result = r);
            Assert.True(a.isExecuting && b.isExecuting && c.isExecuting);

            // a and c finish out of order while b still runs, so no result may arrive yet.
            a.Finish();
            c.Finish();
            Assert.Null(result);

            b.Finish();
            Assert.NotNull(result);
            Assert.Null(result.error);
        }

        [Fact]
        public void FailsOnAChildFailureAndInterruptsTheOthersUnlessToldToContinue()
        {
            var a = new ManualTask();
            var b = new ManualTask();
            var parallels = new TaskParallels<object>();
            parallels.Add(a);
            parallels.Add(b);
            ITaskResult<ITask<object>, object> result = null;
            parallels.Execute(r => result = r);

            a.FailWith("a failed");
            // The parent's error carries the failing child's own description, and the other child
            // is interrupted at once.
            Assert.Equal("a failed", result.error.description);
            Assert.True(b.interrupted);

            result = null;
            var first = new ManualTask();
            var second = new ManualTask();
            // With continueOnError a failure neither ends the run nor interrupts the other child;
            // the run ends when the last child finishes, and the test expects no error even though
            // first failed.
            var tolerant = new TaskParallels<object> { continueOnError = true };
            tolerant.Add(first);
            tolerant.Add(second);
            tolerant.Execute(r => result = r);

            first.FailWith("first failed");
            Assert.Null(result);
            Assert.False(second.interrupted);

            second.Finish();
            Assert.Null(result.error);
        }

        [Fact]
        public void RunsAgainAfterAChildFailedTheFirstRun()
        {
            var a = new ManualTask();
            var b = new ManualTask();
            // The test sets manualDispose and then executes this same instance again after its
            // failed first run.
            var parallels = new TaskParallels<object> { manualDispose = true };
            parallels.Add(a);
            parallels.Add(b);
            ITaskResult<ITask<object>, object> result = null;
            parallels.Execute(r => result = r);
            a.FailWith("a failed");
            Assert.NotNull(result.error);

            result = null;
            parallels.Execute(r => result = r);
            // The second run executes both children again, including b, which the first failure
            // interrupted, so finishing both yields success.
            a.Finish();
            b.Finish();
            Assert.NotNull(result);
            Assert.Null(result.error);
        }
    }
}
