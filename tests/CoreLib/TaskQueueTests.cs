/*
 * Checks that aborting a TaskQueue stops its running task, drops the waiting one and leaves the
 * queue ready to accept new work.
 */
using Xunit;
using Zalrelor.UnityCoreLib.Task;

namespace Sherlock.Tests.CoreLib
{
    public class TaskQueueTests
    {
        [Fact]
        public void AbortStopsTheRunningTaskAndStartsNoneOfTheWaitingOnes()
        {
            var running = new TaskParallelsTests.ManualTask();
            var waiting = new TaskParallelsTests.ManualTask();
            var queue = new TaskQueue();
            queue.Add(running);
            queue.Add(waiting);
            // Adding to an idle queue starts that task at once, while the second task waits behind
            // it.
            Assert.True(running.isExecuting);

            queue.Abort();

            Assert.False(running.isExecuting);
            Assert.False(waiting.isExecuting);
            Assert.Null(queue.current);
            Assert.False(queue.isBusy);

            var next = new TaskParallelsTests.ManualTask();
            queue.Add(next);
            Assert.Same(next, queue.current);
            // The task that waited before the abort stays unstarted, and the new one becomes
            // current directly.
            Assert.False(waiting.isExecuting);
        }
    }
}
