/*
 * Builds the basic animation pieces. One waits for a non-empty event id from an event dispatcher,
 * and another wraps a DOTween tween under an update type defaulting to Normal. It also provides a
 * composite sequence animation, and a task typed on IAnimated that plays a non-empty animation uid
 * on an IAnimated object.
 */
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Animation;
using Zalrelor.Sherlock.Support.Attribute;
using DG.Tweening;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.UI;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Animation
{
	public interface IBaseAnimationFactory : IFactory
	{
		[NotNull]
		IAnimation CreateWaitForEvent([NotNull] IAnimationEventDispatcher eventDispatcher,
			[NotNull, NotEmpty] string eventId);

		[NotNull]
		IAnimation CreateTweenAnimation([NotNull] Tween tween,
			UpdateType updateType = UpdateType.Normal);

		[NotNull]
		ICompositeAnimation CreateSequenceAnimation();

		[NotNull]
		ITask<IAnimated> CreatePlayAnimated([NotNull] IAnimated animated, [NotNull, NotEmpty] string animationUid);
	}
}
