/*
 * Plays one named animation on a view that is looked up by uid in the current scene, as a task
 * that succeeds or fails when playback reports back. Setup stores the view uid, an optional
 * animation uid and an optional time limit. Execution resolves the view, may start a coroutine
 * that fails the task once the limit passes, and starts playback with a completion callback. The
 * callback ignores results that arrive after the task has left its working phase, and completion
 * stops any running timer. Lookup and play errors are mapped to AnimationErrorCode values.
 */
using System;
using System.Collections;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Animation
{
    public class AnimationPlayTask : AnimationTaskBase
    {
        private ISceneViewController _sceneViewController;
        private ICoroutineRunner _coroutineRunner;

        private string _animationUid;
        private string _animatedViewUid;

        private int _maxDurationSeconds;

        /// <summary>
        /// Resolved in DoExecute and used again by DoInterrupt to stop playback.
        /// </summary>
        private IAnimatedView _animatedView;

        /// <summary>
        /// Handle of the time-limit coroutine; null when no limit was set, and once the timer has
        /// fired or been interrupted.
        /// </summary>
        private ICoroutine _maxDurationCoroutine;

        public AnimationPlayTask(
            [NotNull] ISceneViewController sceneViewController,
            [NotNull] ICoroutineRunner coroutineRunner)
        {
            _sceneViewController = sceneViewController
                ?? throw new ArgumentNullException(nameof(sceneViewController));
            _coroutineRunner = coroutineRunner
                ?? throw new ArgumentNullException(nameof(coroutineRunner));
        }

        /// <summary>
        /// animationUid may be null and is passed to Play unchanged. maxDurationSeconds only takes
        /// effect above 0, so the default of -1, or 0, means no time limit.
        /// </summary>
        public void Setup(
            [NotNull, NotEmpty] string animatedViewUid,
            string animationUid = null,
            int maxDurationSeconds = -1)
        {
            if (string.IsNullOrEmpty(animatedViewUid))
            {
                throw new ArgumentNullOrEmptyException(nameof(animatedViewUid), animatedViewUid);
            }

            _animatedViewUid = animatedViewUid;
            _animationUid = animationUid;
            _maxDurationSeconds = maxDurationSeconds;
            SetupComplete();
        }

        protected override void DoExecute()
        {
            if (!CheckIsSetupCompletedOrFail())
            {
                return;
            }

            // When there is no scene view the lookup is skipped and _animatedView stays null,
            // which leads to the missing-view failure below.
            _animatedView = _sceneViewController.view?.GetEntityBehaviour<IAnimatedView>(_animatedViewUid);
            if (_animatedView != null)
            {
                try
                {
                    // Started before Play, so OnComplete finds the handle even when playback
                    // completes during Play itself. With a limit of 5, the task fails with
                    // LONGER_THAN_MAX_DURATION if no result arrives within 5 seconds.
                    if (_maxDurationSeconds > 0)
                    {
                        _maxDurationCoroutine = _coroutineRunner.InvokeCoroutine(FailIfLongerThan(_maxDurationSeconds));
                    }

                    _animatedView.Play(_animationUid, OnPlayDidComplete, 1f, false, -1f);
                }
                catch (ArgumentException ex)
                {
                    FailWithException(ex, AnimationErrorCode.PLAY_FAILED_ANIMATION_NOT_FOUND);
                }
                catch (InvalidOperationException ex)
                {
                    FailWithException(ex, AnimationErrorCode.PLAY_FAILED_INVALID_STATE);
                }
            }
            else
            {
                // The message names what is missing: "Scene view is missing" when there is no
                // scene view, otherwise e.g. "Animation door_01 is missing" for a view uid that
                // did not resolve.
                var message = $"{(_sceneViewController.view == null ? $"Scene view" : $"Animation {_animatedViewUid}")} is missing";
                FailWith(AnimationErrorCode.ANIMATED_VIEW_NOT_FOUND, message, Lang.animationErrorPlayFailedMsg);
            }
        }

        /// <summary>
        /// Stops the time-limit coroutine on completion, so the timer cannot fail a task that has
        /// already finished.
        /// </summary>
        protected override void OnComplete()
        {
            if (_maxDurationCoroutine != null)
            {
                _coroutineRunner?.InterruptCoroutine(_maxDurationCoroutine);
                _maxDurationCoroutine = null;
            }

            base.OnComplete();
        }

        protected override void DoInterrupt()
        {
            _animatedView.Stop();
        }

        protected override void DoManagedDispose()
        {
            _animatedView = null;
            _animationUid = null;
            _sceneViewController = null;
            _coroutineRunner = null;
            _animatedViewUid = null;
        }

        private void FailWithException(Exception ex, int code)
        {
            FailWithException(code,
                GetErrorDesc("exception"),
                Lang.animationErrorPlayFailedMsg,
                ex);
        }

        /// <summary>
        /// Results that arrive after the task has left its working phase are dropped. Otherwise a
        /// null error means success and any other error fails with PLAY_FAILED_UNKNOWN, carrying
        /// that error along.
        /// </summary>
        private void OnPlayDidComplete(IResult r)
        {
            if (!isWorkingPhase) return;

            if (r.error == null)
            {
                Succeed();
            }
            else
            {
                FailWith(AnimationErrorCode.PLAY_FAILED_UNKNOWN,
                    GetErrorDesc("play error"),
                    Lang.animationErrorPlayFailedMsg,
                    r.error);
            }
        }

        /// <summary>
        /// For example, animation "open" on view "door_01" with reason "play error" gives "Failed
        /// play animation &lt;open&gt; on view &lt;door_01&gt; due to play error."
        /// </summary>
        private string GetErrorDesc(string reason) => $"Failed play animation <{_animationUid}> on view <{_animatedViewUid}> due to {reason}.";

        /// <summary>
        /// Runs on the coroutine runner. It clears its own handle before failing, so OnComplete
        /// does not try to interrupt a coroutine that has already ended.
        /// </summary>
        private IEnumerator FailIfLongerThan(int seconds)
        {
            yield return new WaitForSeconds(seconds);

            _maxDurationCoroutine = null;
            FailWith(AnimationErrorCode.domain,
                   AnimationErrorCode.LONGER_THAN_MAX_DURATION,
                   $"Play animation <{_animationUid}> for view <{_animatedViewUid}> do execute longer than {seconds} seconds",
                   Lang.animationErrorPlayFailedMsg);
        }
    }
}
