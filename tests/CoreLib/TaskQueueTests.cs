using Xunit;
using Zalrelor.UnityCoreLib.Task;

namespace Sherlock.Tests.CoreLib
{
    public class TaskQueueTests
    {
        /// <summary>A task that runs until the test finishes or interrupts it.</summary>
        private sealed class ManualTask : Task<object>
        {
            public void Finish() => Succeed("done");

            protected override void DoExecute() { }

            protected override void DoInterrupt() { }

            protected override void DoManagedDispose() { }
        }

        [Fact]
        public void AbortStopsTheRunningTaskAndStartsNoneOfTheWaitingOnes()
        {
            var running = new ManualTask();
            var waiting = new ManualTask();
            var queue = new TaskQueue();
            queue.Add(running);
            queue.Add(waiting);
            Assert.True(running.isExecuting);

            queue.Abort();

            Assert.False(running.isExecuting);
            Assert.False(waiting.isExecuting);
            Assert.Null(queue.current);
            Assert.False(queue.isBusy);

            var next = new ManualTask();
            queue.Add(next);
            Assert.Same(next, queue.current);
            Assert.False(waiting.isExecuting);
        }
    }
}
