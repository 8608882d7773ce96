/*
 * Base for animation factories. It builds animation objects from tweens, events and composites,
 * and builds play tasks for animated objects. The tween manager is required at construction and
 * handed to every tween animation built here; WillDispose clears it. Public creators check their
 * arguments and throw before building anything. The parallel composite is available only to
 * subclasses.
 */
using System;
using DG.Tweening;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Component.Tween;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Animation
{
    public abstract class BaseAnimationFactory : FactoryByDependencyInjection, IBaseAnimationFactory
    {
        /// <summary>
        /// Shared with every TweenAnimation created here and cleared in WillDispose, so tween
        /// animations must be created before disposal.
        /// </summary>
        protected ITweenManager _tweenManager;

        protected BaseAnimationFactory([NotNull] ITweenManager tweenManager, [NotNull] IDependencyInjection dependencyInjection) : base(dependencyInjection)
        {
            if (tweenManager == null)
            {
                throw new ArgumentNullException(nameof(tweenManager));
            }

            _tweenManager = tweenManager;
        }

        /// <summary>
        /// A dispatcher and a non-empty event id are both required; a null dispatcher or a null or
        /// empty id throws before any animation is built.
        /// </summary>
        public IAnimation CreateWaitForEvent(IAnimationEventDispatcher eventDispatcher, string eventId)
        {
            if (eventDispatcher == null)
            {
                throw new ArgumentNullException(nameof(eventDispatcher));
            }

            if (string.IsNullOrEmpty(eventId))
            {
                throw new ArgumentNullOrEmptyException(nameof(eventId), eventId);
            }

            return new WaitForEventAnimation(eventDispatcher, eventId);
        }

        /// <summary>
        /// Only a null tween is rejected here; the update type defaults to Normal and is passed
        /// with the tween to the new animation.
        /// </summary>
        public IAnimation CreateTweenAnimation(Tween tween, UpdateType updateType = UpdateType.Normal)
        {
            if (tween == null)
            {
                throw new ArgumentNullException(nameof(tween));
            }

            return CreateAnimation(tween, updateType);
        }

        public ICompositeAnimation CreateSequenceAnimation()
        {
            return new SequenceAnimation();
        }                

        /// <summary>
        /// Resolves the task through dependency injection and runs its Setup, so a null target or
        /// an empty uid throws here rather than at execution.
        /// </summary>
        public ITask<IAnimated> CreatePlayAnimated(
            IAnimated animated, string animationUid)
        {
            var task = Resolve<PlayAnimatedTask>();
            task.Setup(animated, animationUid);
            return task;
        }

        /// <summary>
        /// Wraps the given animations in one composite; params lets subclasses pass any number of
        /// them inline.
        /// </summary>
        protected ICompositeAnimation CreateParallelAnimation(
            params IAnimation[] animations)
        {
            return new ParallelAnimation(animations);
        }

        /// <summary>
        /// Base cleanup runs first, then the tween manager reference is dropped.
        /// </summary>
        protected override void WillDispose()
        {
            base.WillDispose();
            _tweenManager = null;
        }

        private IAnimation CreateAnimation(Tween tween, UpdateType updateType)
        {
            return new TweenAnimation(_tweenManager, tween, updateType);
        }
    }
}
