/*
 * Extension helpers that combine optional tasks into TaskSequence or TaskParallels composites. A
 * lone task is passed through unchanged unless continueOnError asks for a wrapper.
 */
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller
{
    public static class TaskExtenstion
    {
        /// <summary>
        /// Выполнить две задачи друг за другом.
        /// </summary>
        public static ITask<object> Sequentially([CanBeNull] this ITask<object> a, [CanBeNull] ITask<object> b, bool continueOnError = false)
        {
            // With both tasks present, they run in order, a then b, in a new TaskSequence. With
            // one missing, the other is returned as is, or wrapped alone when continueOnError is
            // set so that the flag still applies. Example: a = null, b = t, continueOnError false
            // returns t itself.
            if (a != null && b != null)
            {
                var result = new TaskSequence();
                result.continueOnError = continueOnError;
                result.Add(a);
                result.Add(b);

                return result;
            }
            else
            {
                if (continueOnError)
                {
                    var result = new TaskSequence();
                    result.continueOnError = true;
                    result.Add(a ?? b);

                    return result;
                }

                return a ?? b;
            }
        }

        /// <summary>
        /// Выполнить две задачи в параллель.
        /// </summary>
        public static ITask<object> Parallelly([CanBeNull] this ITask<object> a, [CanBeNull] ITask<object> b, bool continueOnError = false)
        {
            // Same rules as Sequentially, but both tasks go into a TaskParallels.
            if (a != null && b != null)
            {
                var result = new TaskParallels();
                result.continueOnError = continueOnError;
                result.Add(a);
                result.Add(b);

                return result;
            }
            else
            {
                if (continueOnError)
                {
                    var result = new TaskParallels();
                    result.continueOnError = true;
                    result.Add(a ?? b);

                    return result;
                }

                return a ?? b;
            }
        }

        /// <summary>
        /// Выполнить последовательность задач task за sequence.
        /// </summary>
        public static ICompositeTask<object> Append([CanBeNull] this ICompositeTask<object> sequence, [CanBeNull] ITask<object> task)
        {
            // Adds to the given composite in place and returns it; a null task is skipped and a
            // null sequence yields null.
            if (sequence != null && task != null)
            {
                sequence.Add(task);
            }

            return sequence;
        }
    }
}
