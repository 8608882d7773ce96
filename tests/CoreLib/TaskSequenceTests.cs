/*
 * Checks that TaskSequence runs its child tasks in order and how it handles a failed child. Each
 * StepTask adds its name to a shared log and finishes at once. The log therefore shows which
 * children ran and in what order, and the sequence's result shows whether a failure reached the
 * caller.
 */
using System.Collections.Generic;
using Xunit;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Task;

namespace Sherlock.Tests.CoreLib
{
    public class TaskSequenceTests
    {
        /// <summary>A child that records its name and then succeeds or fails at once.</summary>
        private sealed class StepTask : Task<object>
        {
            private readonly List<string> _log;
            private readonly string _name;
            private readonly bool _fail;

            public StepTask(List<string> log, string name, bool fail = false)
            {
                _log = log;
                _name = name;
                _fail = fail;
            }

            /// <summary>
            /// Finishes synchronously inside Execute, so the sequence has moved on before Execute
            /// returns and the log is complete when the test reads it.
            /// </summary>
            protected override void DoExecute()
            {
                _log.Add(_name);
                // The child's name is the error description, so the test can tell which child
                // failed.
                if (_fail) Fail(new Error("test", 1, _name, null));
                else Succeed(_name);
            }

            /// <summary>
            /// Nothing to stop here, since the task ends as soon as it starts.
            /// </summary>
            protected override void DoInterrupt() { }

            protected override void DoManagedDispose() { }
        }

        [Fact]
        public void RunsItsTasksInOrderAndSucceeds()
        {
            var log = new List<string>();
            var sequence = new TaskSequence<object>();
            sequence.Add(new StepTask(log, "first"));
            sequence.Add(new StepTask(log, "second"));
            sequence.Add(new StepTask(log, "third"));

            ITaskResult<ITask<object>, object> result = null;
            sequence.Execute(r => result = r);

            Assert.Equal(new[] { "first", "second", "third" }, log);
            Assert.NotNull(result);
            Assert.Null(result.error);
        }

        [Fact]
        public void StopsAtAFailedTaskUnlessToldToContinue()
        {
            var log = new List<string>();
            var sequence = new TaskSequence<object>();
            // The first child fails, so the second never runs, and the sequence's error is the
            // first child's error.
            sequence.Add(new StepTask(log, "first", fail: true));
            sequence.Add(new StepTask(log, "second"));
            ITaskResult<ITask<object>, object> result = null;
            sequence.Execute(r => result = r);
            Assert.Equal(new[] { "first" }, log);
            Assert.Equal("first", result.error.description);

            // The same log and result variable are reused for the second sequence.
            log.Clear();
            // continueOnError lets the second child run. The sequence then ends without an error
            // even though a child failed.
            var tolerant = new TaskSequence<object> { continueOnError = true };
            tolerant.Add(new StepTask(log, "first", fail: true));
            tolerant.Add(new StepTask(log, "second"));
            tolerant.Execute(r => result = r);
            Assert.Equal(new[] { "first", "second" }, log);
            Assert.Null(result.error);
        }
    }
}
