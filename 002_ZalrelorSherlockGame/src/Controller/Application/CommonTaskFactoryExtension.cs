/*
 * Adds a helper that builds an object sequence from a list of tasks in one call.
 */
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Application
{
    public static class CommonTaskFactoryExtension
    {
        #region Methods

        /// <summary>
        /// Создает последовательность по одной задаче.
        /// </summary>
        /// <returns>Последовательность.</returns>
        [NotNull]
        public static ITaskSequence<object> Sequence(this ICommonTaskFactory factory, params ITask<object>[] tasks)
        {
            var result = factory.CreateSequence<object>();
            for (int i = 0, n = tasks.Length; i < n; i++)
            {
                var task = tasks[i];
                // Null entries are skipped, so optional tasks can be passed as null; for example,
                // Sequence(a, null, b) yields a sequence of a then b.
                if (task != null) result.Add(task);
            }

            return result;
        }

        #endregion
    }
}
