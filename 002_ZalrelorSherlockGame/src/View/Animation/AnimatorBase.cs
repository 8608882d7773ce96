/*
 * Abstract animator base that subclasses complete by implementing parameter, trigger and state
 * operations plus DoStart. The base tracks whether the animator has started, holds an iso
 * direction with a change hook, and keeps one trigger completion handler. Subclasses report a
 * trigger's outcome through TriggerCompleted, TriggerInterrupted or TriggerPlayFailed, and each of
 * these ends in the same handler call. Start runs DoStart only once until dispose resets the
 * started flag.
 */
using System.Runtime.CompilerServices;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.Sherlock.Game.View.Iso;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.Sherlock.Game.Controller;

namespace Zalrelor.Sherlock.Game.View.Animation
{
    /// <summary>
    /// Базовый аниматор.
    /// </summary>
	public abstract class AnimatorBase : DisposableEntityBehaviour, IAnimator
    {
        private bool _isStarted = false;
        private DidComplete<string> _triggerAnimationOnComplete = default;
        /// <summary>
        /// The facing direction starts as Back until it is assigned.
        /// </summary>
        private IsoDirection _isoDirection = IsoDirection.Back;

        public bool isStarted => _isStarted;

        public IsoDirection isoDirection
        {
            get
            {
                return _isoDirection;
            }
            set
            {
                // IsoDirectionDidChange runs only on a real change, so assigning the same
                // direction again does not trigger subclass work.
                if (_isoDirection != value)
                {
                    _isoDirection = value;
                    IsoDirectionDidChange();
                }
            }
        }

        public abstract float GetFloat(string paramName);
        public abstract bool GetBool(string paramName);
        public abstract float GetAnimationDurationSeconds(string animationName);
        public abstract void SetBool(string paramName, bool value);
        public abstract void SetTrigger(string triggerName, float animationPosition = -1);
        public abstract void StopTrigger();
        public abstract void SetFloat(string paramName, float value);
        public abstract void SetAnimationState(string stateName, float animationPosition);
        protected abstract void DoStart();

        /// <summary>
        /// Only one handler is held: a new one replaces the old, and passing null stops all trigger
        /// notifications.
        /// </summary>
        public void SetTriggerAnimationCompleteHandler(DidComplete<string> handler)
        {
            _triggerAnimationOnComplete = handler;
        }

        public virtual void Start()
        {
            if (!_isStarted)
            {
                // The flag is set only after DoStart returns, so if DoStart throws, a later Start
                // call runs it again.
                DoStart();
                _isStarted = true;
            }
        }

        protected virtual void IsoDirectionDidChange()
        {
        }

        /// <summary>
        /// Builds a Result&lt;string&gt; that carries the animation name together with an error in
        /// the animation domain, with the caller recorded through CallerMemberName and an optional
        /// parent error.
        /// </summary>
        protected IResult<string> CreateErrorResult(string animationName, int code, ILocalizedString localizedMessage,
            string message = null,
            [System.Runtime.CompilerServices.CallerMemberName] string methodName = null, IError parentError = null)
        {
            return new Result<string>(animationName, ResultUtil.CreateError(AnimationErrorCode.domain,
                code, localizedMessage, message, "SpineAnimator", methodName, parentError));
        }

        protected void TriggerCompleted(string triggerName)
        {
            TriggerCompleted(new Result<string>(triggerName));
        }

        protected void TriggerInterrupted(string triggerName, [CallerMemberName] string caller = null)
        {
            // The caller's member name is added to the message to show which operation cut the
            // trigger short.
            TriggerCompleted(CreateErrorResult(triggerName, AnimationErrorCode.ANIMATION_INTERRUPTED, Lang.animationErrorAnimationInterruptedMsg, "Animation interrupting by " + caller));
        }

        protected void TriggerPlayFailed(string triggerName, [CallerMemberName] string caller = null)
        {
            TriggerCompleted(CreateErrorResult(triggerName, AnimationErrorCode.SET_TRIGGER_FAILED, Lang.animationErrorSetTriggerFailedMsg, "Trigger animation failed [call from " + caller + "]"));
        }

        /// <summary>
        /// Success, interruption and failure all arrive here; with no handler set, the result is
        /// dropped.
        /// </summary>
        protected void TriggerCompleted(IResult<string> res)
        {
            _triggerAnimationOnComplete?.Invoke(res);
        }

        protected override void WillDispose()
        {
            base.WillDispose();

            // After dispose, Start would run DoStart again, and no completion reaches the previous
            // handler.
            _isStarted = false;
            _triggerAnimationOnComplete = null;
        }
    }
}
