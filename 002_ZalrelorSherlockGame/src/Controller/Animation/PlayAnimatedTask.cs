/*
 * Plays one animation on an IAnimated passed in directly, as a task whose result is that same
 * object. Setup validates and stores the target and the animation uid, and execution starts
 * playback with a completion callback. The callback succeeds on a null error; otherwise it fails,
 * still attaching the object as result data.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Animation
{
    public class PlayAnimatedTask : TaskBase<IAnimated>
    {
        private IAnimated _animated;

        private string _animationUid;

        /// <summary>
        /// The uid is checked before the target, so when both are invalid the uid error is thrown.
        /// </summary>
        public void Setup([NotNull] IAnimated animated, [NotNull, NotEmpty] string animationUid)
        {
            if (string.IsNullOrEmpty(animationUid))
            {
                throw new ArgumentNullOrEmptyException(nameof(animationUid), animationUid);
            }

            _animated = animated ?? throw new ArgumentNullException(nameof(animated));
            _animationUid = animationUid;
            SetupComplete();
        }

        protected override void DoExecute()
        {
            if (CheckIsSetupCompletedOrFail())
            {
                // Skipped when setup was not completed, leaving the outcome to
                // CheckIsSetupCompletedOrFail.
                _animated.Play(_animationUid, OnAnimationComplete, 1f, true, -1f);
            }
        }

        private void OnAnimationComplete(IResult animationResult)
        {
            // Late callbacks that arrive after the task has left its working phase are ignored.
            if (!isWorkingPhase) { return; }

            if (animationResult.error == null)
            {
                Succeed(_animated);
            }
            else
            {
                // The failure still returns _animated as result data, so callers can reach the
                // object on either outcome.
                FailWith(AnimationErrorCode.PLAY_FAILED_UNKNOWN,
                    "Failed play animation with uid: " + _animationUid,
                    Lang.animationErrorPlayFailedMsg,
                    animationResult.error,
                    exception: null,
                    resultData: _animated);
            }
        }

        protected override void DoManagedDispose()
        {
            _animated = null;
            _animationUid = null;
        }

        /// <summary>
        /// Nothing is stopped on interruption; a completion arriving afterwards is dropped by the
        /// working-phase check.
        /// </summary>
        protected override void DoInterrupt()
        {
        }

        protected override string errorDomain => AnimationErrorCode.domain;

        protected override LogSection defaultLogSection => LogSection.Animation;
    }
}
