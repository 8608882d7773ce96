/*
 * Creates animation tasks that are ready to run. Each method resolves the task type through
 * dependency injection, which supplies its constructor dependencies, then calls its Setup with the
 * caller's arguments before returning it. Validation happens in Setup, so invalid arguments, such
 * as an empty view uid, throw from the create call itself rather than when the task executes.
 */
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Animation
{
    public class AnimationTaskFactory : FactoryByDependencyInjection, IAnimationTaskFactory
    {
        public AnimationTaskFactory([NotNull] IDependencyInjection dependencyInjection) : base(dependencyInjection)
        {
        }

        public ITask<object> CreateDelayTask(float delaySeconds)
        {
            var task = Resolve<AnimationDelayTask>();
            task.Setup(delaySeconds);
            return task;
        }

        /// <summary>
        /// A maxDurationSeconds of 0 or less, including the default -1, creates a task with no time
        /// limit.
        /// </summary>
        public ITask<object> CreatePlayTask(
            string animatedViewUid,
            string animationUid = null,
            int maxDurationSeconds = -1)
        {
            var task = Resolve<AnimationPlayTask>();
            task.Setup(animatedViewUid, animationUid, maxDurationSeconds);
            return task;
        }

        public ITask<object> CreateSetEndTask(string animatedViewUid, string animationUid = null)
        {
            var task = Resolve<SetAnimationEndTask>();
            task.Setup(animatedViewUid, animationUid);
            return task;
        }

        protected override void DoManagedDispose()
        {
        }
    }
}
