/*
 * Adapts an IAnimator to the IAnimated play/stop interface and keeps at most one pending
 * completion callback for the trigger being played. The constructor registers OnTriggerComplete
 * with the animator, so a finished trigger flows back through
 * ExecuteAndClearAnimationCompleteCallback to the stored callback. Starting a new callback Play
 * first fails any earlier pending callback with an interruption error, and disposal does the same.
 * While a callback is pending, currentAnimationName holds that trigger's name; it becomes null
 * once the callback has fired.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Animation
{
    public class AnimatedWithAnimator : Disposable, IAnimated
    {
        [CanBeNull] private IAnimator _animator;
        [CanBeNull] private string _animationCompleteAnimationName = default;
        [CanBeNull] private DidComplete _animationCompleteCallback = default;

        public AnimatedWithAnimator([NotNull] IAnimator animator)
        {
            if (animator == null)
                throw new ArgumentNullException(nameof(animator));

            _animator = animator;
            // The animator now reports every finished or failed trigger to this instance, which
            // forwards it to whichever callback is pending at that moment.
            _animator.SetTriggerAnimationCompleteHandler(OnTriggerComplete);
        }

        /// <summary>
        /// This is the name passed to the last callback Play, and only while its callback is still
        /// pending; completion, interruption or dispose reset it to null.
        /// </summary>
        public string currentAnimationName => _animationCompleteAnimationName;

        public float GetAnimationDurationSeconds(string animationName)
        {
            if (_animator == null)
                throw new InvalidOperationException("Unable to retrieve animation duration - Animator is not set");

            return _animator.GetAnimationDurationSeconds(animationName);
        }

        public void Play(string animationName, bool loop = false, float speedMultiply = 1.0f,
            bool ignoreMixing = false, float animationPosition = -1)
        {
            throw new NotImplementedException("Пока не реализовываем, но в скором времени уже потребуется.");
        }

        public void Play(string animationName, DidComplete onPlayDidComplete, float speedMultiply = 1,
            bool ignoreMixing = false, float animationPosition = -1)
        {
            if (_animator == null)
                throw new InvalidOperationException("Animator is not set.");

            // The animator has no mixing control, so ignoreMixing only produces a warning and
            // playback goes ahead as if it were false.
            if (ignoreMixing)
                ULog.Warn("AnimatedWithAnimator has not mixing control support: mixing argument ignored.");

            // This must run before the new name and callback are stored; otherwise the clear would
            // wipe them, or the new callback would be told it was interrupted.
            ExecuteAndClearAnimationCompleteCallback("Animation interrupted by triggering another animation");

            _animationCompleteAnimationName = animationName;
            _animationCompleteCallback = onPlayDidComplete;

            // The default of -1 means "no position", and it is sent to SetTrigger as 0.
            if (animationPosition < 0)
                animationPosition = 0;
            
            _animator.SetTrigger(animationName, animationPosition);
        }

        /// <inheritdoc/>
        public void SetAnimationPosition(string animationName, float animationPosition)
        {
            if (animationPosition < 0 || animationPosition > 1)
            {
                throw new ArgumentOutOfRangeException(nameof(animationPosition), animationPosition,
                    "AnimationPosition should be between 0 and 1.");
            }
            
            // A null name leaves the animator state untouched, even though the position was
            // validated.
            if (animationName != null)
                _animator.SetAnimationState(animationName, animationPosition);
        }

        public void Stop()
        {
            // Stop does not clear the pending callback itself; it stays until the animator reports
            // through OnTriggerComplete, or until another Play or dispose interrupts it.
            if (_animationCompleteAnimationName == null)
            {
                // нет анимации, которую можно остановить
                return;
            }

            _animator.StopTrigger();
        }

        /// <summary>
        /// Wraps errorMessage in an ANIMATION_INTERRUPTED error in the animation domain, with the
        /// runtime type name and the calling member filled in through CallerMemberName.
        /// </summary>
        protected void ExecuteAndClearAnimationCompleteCallback(string errorMessage,
            [System.Runtime.CompilerServices.CallerMemberName] string methodName = null)
        {
            var result = new Result(ResultUtil.CreateError(AnimationErrorCode.domain,
                AnimationErrorCode.ANIMATION_INTERRUPTED, Lang.animationErrorAnimationInterruptedMsg, errorMessage,
                GetType().Name, methodName));

            ExecuteAndClearAnimationCompleteCallback(result);
        }

        protected void ExecuteAndClearAnimationCompleteCallback(IResult result)
        {
            // The callback is copied and both fields are cleared before the call, so a callback
            // that starts a new Play does not get its new registration wiped afterward or fired a
            // second time.
            var callback = _animationCompleteCallback;

            _animationCompleteAnimationName = null;
            _animationCompleteCallback = null;

            callback?.Invoke(result);
        }

        /// <inheritdoc/>
        protected override void DoManagedDispose()
        {
            // Any caller still waiting is told the animation was interrupted, so it is not left
            // hanging once the animator reference is dropped.
            ExecuteAndClearAnimationCompleteCallback("Animation interrupted due to behaviour dispose");

            _animator = null;
        }

        private void OnTriggerComplete(IResult<string> res)
        {
            // The animator's IResult<string> is passed on as a plain IResult, so callers learn
            // success or error but not the trigger name.
            ExecuteAndClearAnimationCompleteCallback(res);
        }
    }
}
