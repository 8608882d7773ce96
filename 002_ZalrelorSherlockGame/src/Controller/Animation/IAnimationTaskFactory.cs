/*
 * Creates non-null tasks typed on object: a delay in seconds, and play and set-end tasks for a
 * view named by animatedViewUid. animationUid is optional. The three methods match
 * IAnimationController's task methods in shape.
 */
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Animation
{
	public interface IAnimationTaskFactory : IFactory
	{
		[NotNull]
		ITask<object> CreateDelayTask(float delaySeconds);

		[NotNull]
		ITask<object> CreatePlayTask([NotNull] string animatedViewUid,
			string animationUid = null, int maxDurationSeconds = -1);

		[NotNull]
		ITask<object> CreateSetEndTask([NotNull] string animatedViewUid,
			string animationUid = null);
	}
}
