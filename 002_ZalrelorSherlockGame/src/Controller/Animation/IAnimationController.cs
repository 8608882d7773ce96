/*
 * Controller that builds animation tasks once Setup hands it the scene view controller and the
 * task, model, animation and UI animation factories. Each Create method returns a non-null task
 * typed on object: a plain delay, a play task for a named entity, or a set-end task for a named
 * entity.
 */
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Animation
{
	public interface IAnimationController : IController
	{
		/// <summary>
		/// The only UI animation factory this interface receives is the uiAnimationFactory argument
		/// of Setup.
		/// </summary>
		IUIAnimationFactory currentUIAnimationFactory { get; }

		void Setup([NotNull] ISceneViewController sceneViewController,
			[NotNull] IAnimationTaskFactory taskFactory,
			[NotNull] IAnimationModelFactory animationModelFactory,
			[NotNull] IAnimationFactory animationFactory,
			[NotNull] IUIAnimationFactory uiAnimationFactory);

		[NotNull]
		ITask<object> CreateDelayTask(float delaySeconds);

		/// <summary>
		/// The parameters mirror IAnimationTaskFactory.CreatePlayTask, where the first parameter is
		/// named animatedViewUid instead of entityName.
		/// </summary>
		[NotNull]
		ITask<object> CreatePlayTask([NotNull] string entityName,
			string animationUid = null, int maxDurationSeconds = -1);

		[NotNull]
		ITask<object> CreateSetEndTask([NotNull] string entityName,
			string animationUid = null);
	}
}
