/*
 * Sets an animation on a scene view straight to a fixed position instead of playing it, and
 * completes within execution. Setup stores the view uid and an optional animation uid. Execution
 * looks the view up in the current scene, sets the animation position and succeeds at once. It
 * fails with an AnimationErrorCode when the view is missing or the call throws. There is no
 * callback and no ongoing work, so interruption has nothing to stop.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Animation
{
    public class SetAnimationEndTask : AnimationTaskBase
    {
        private string _animationUid;
        private string _animatedViewUid;
        private ISceneViewController _sceneViewController;

        private IAnimatedView _animatedView;

        public SetAnimationEndTask([NotNull] ISceneViewController sceneViewController)
        {
            _sceneViewController = sceneViewController
                ?? throw new ArgumentNullException(nameof(sceneViewController));
        }

        /// <summary>
        /// Only the view uid is required; animationUid may be null and is passed to
        /// SetAnimationPosition unchanged.
        /// </summary>
        public void Setup([NotNull, NotEmpty] string animatedViewUid, string animationUid = null)
        {
            if (string.IsNullOrEmpty(animatedViewUid))
            {
                throw new ArgumentNullOrEmptyException(nameof(animatedViewUid), animatedViewUid);
            }

            _animatedViewUid = animatedViewUid;
            _animationUid = animationUid;
            SetupComplete();
        }

        protected override void DoExecute()
        {
            if (!CheckIsSetupCompletedOrFail())
            {
                return;
            }

            // Without a scene view the lookup is skipped, so both a missing scene and an unknown
            // uid take the missing-view branch.
            _animatedView = _sceneViewController.view?.GetEntityBehaviour<IAnimatedView>(_animatedViewUid);
            if (_animatedView != null)
            {
                try
                {
                    // Succeed runs only when setting the position did not throw. An
                    // ArgumentException maps to PLAY_FAILED_ANIMATION_NOT_FOUND and an
                    // InvalidOperationException to PLAY_FAILED_INVALID_STATE; other exceptions
                    // propagate.
                    _animatedView.SetAnimationPosition(_animationUid, 1f);
                    Succeed();
                }
                catch (ArgumentException ex)
                {
                    PlayFailedWithException(AnimationErrorCode.PLAY_FAILED_ANIMATION_NOT_FOUND, "SetEndAnimation invalid arguments", ex);
                }
                catch (InvalidOperationException ex)
                {
                    PlayFailedWithException(AnimationErrorCode.PLAY_FAILED_INVALID_STATE, "SetEndAnimation invalid state", ex);
                }
            }
            else
            {
                // Same message shape as the play task: "Scene view is missing" when there is no
                // scene view, otherwise "Animation" followed by the view uid and "is missing".
                var message = $"{(_sceneViewController.view == null ? $"Scene view" : $"Animation {_animatedViewUid}")} is missing";
                FailWith(AnimationErrorCode.ANIMATED_VIEW_NOT_FOUND, message, Lang.animationErrorPlayFailedMsg);
            }
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _animatedView = null;
            _animationUid = null;
            _sceneViewController = null;
            _animatedViewUid = null;
        }

        /// <summary>
        /// Adds the shared localized play-failed message, so every exception path reports the same
        /// user-facing text.
        /// </summary>
        private void PlayFailedWithException(int code, string description, Exception ex)
        {
            FailWithException(code,
                description,
                Lang.animationErrorPlayFailedMsg,
                ex);
        }
    }
}
