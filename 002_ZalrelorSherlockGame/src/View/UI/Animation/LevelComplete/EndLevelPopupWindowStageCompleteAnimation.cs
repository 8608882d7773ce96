/*
 * Plays the stage-complete intro of the end-level popup in two chained tween stages. DoExecute
 * hides the popup parts, lifts the top panel, starts the character and wallet-front animations,
 * and runs a short cover fade-in as a child task. When that finishes, OnCoverAnimationComplete
 * builds the second tween, which brings back the top panel and shows the label, glow, coin
 * counter, stars counter and continue button, while the stars play their own appear animation. The
 * animation succeeds only after both the second tween and the stars appear clip have finished. The
 * shared _completed flag tracks which of the two came first.
 */
using System;
using DG.Tweening;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.UI.Window.Level;
using JetBrains.Annotations;
using UnityEngine;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.View.UI;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using Lang = Zalrelor.Sherlock.Game.Controller.Localization.Generated.Lang;

namespace Zalrelor.Sherlock.Game.View.UI.Animation.LevelComplete
{
    /// <summary>
    /// Setup(window) has to run before execution, because DoExecute fails through
    /// CheckIsSetupCompletedOrFail otherwise.
    /// </summary>
    public class EndLevelPopupWindowStageCompleteAnimation : Zalrelor.Sherlock.Game.View.Animation.Animation
    {
        private IUIEndLevelPopupWindow _window;
        private IUIAnimationFactory  _animationFactory;
        private IUIController _uiController;
        /// <summary>
        /// Saved in DoExecute before the top panel is moved, and used as the tween target that
        /// brings it back in the second stage.
        /// </summary>
        private Vector3 _topUIPosition;
        /// <summary>
        /// A two-party latch: the first of OnSequenceComplete and OnStarsAppearComplete sets it,
        /// and the second calls Succeed; it is preset to true when no stars animation exists.
        /// </summary>
        private bool _completed = false;

        public EndLevelPopupWindowStageCompleteAnimation([NotNull] IUIController uiController,
            [NotNull] IUIAnimationFactory animationFactory)
        {
            _uiController = uiController ?? throw new ArgumentNullException(nameof(uiController));;
            _animationFactory = animationFactory ?? throw new ArgumentNullException(nameof(animationFactory));
        }
        
        public void Setup(IUIEndLevelPopupWindow window)
        {
            if (window == null) throw new ArgumentNullException(nameof(window));

            _window = window;

            // Marks the animation as configured so that the setup check in DoExecute passes.
            SetupComplete();
        }

        protected override void DoExecute()
        {
            if (!CheckIsSetupCompletedOrFail())
            {
                return;
            }

            var components = _window.animationComponents;
            var uiView = _uiController.uiView;
            // The rest of the method needs both objects, so the animation fails at once rather
            // than running partly.
            if (components == null || uiView == null)
            {
                FailWith(AnimationErrorCode.ANIMATED_VIEW_NOT_FOUND, "EndLevelPopupWindow animationComponents is not defined!", Lang.animationErrorPlayFailedMsg);
                return;
            }

            var characterAnimation = components.characterAnimation;
            var starsAnimation = components.starsAnimation;
            var labelTransform = components.labelExcellentTransform;
            var glowAnimation = components.glowAnimation;
            var coinWithCounter = components.coinWithCounterTransform;
            var continueButton = components.continueButtonTransform;
            var topPanelTransform = _uiController.uiView?.topPanelTransform;
            var star = components.starDisappearEffect;
            var starsCounter = components.starsCounterTransform;

            // Everything that later fades in is set to zero alpha here, so that nothing flashes at
            // full opacity before its tween starts.
            if (star != null) star.alpha = 0;
            
            if (starsAnimation != null) starsAnimation.alpha = 0;
            
            if (characterAnimation != null)
            {
                // Plays the reward clip once, then loops Idle from its completion callback.
                characterAnimation.Play("LevelCompleteReward", _ => 
                {
                    characterAnimation.Play("Idle", true);
                });
            }
            else
            {
                LogUtil.Error("Character animation for end level popup not found.",
                    nameof(EndLevelPopupWindowStageCompleteAnimation), nameof(DoExecute));
            }

            if (labelTransform != null)
            {
                labelTransform.alpha = 0f;
                labelTransform.scale = Vector3.zero;
            }

            if (glowAnimation != null)
            {
                glowAnimation.alpha = 0f;
                // The glow starts enlarged, and the second stage tweens it back to scale 1 while
                // it fades in.
                glowAnimation.scaleX = 1.6f;
                glowAnimation.scaleY = 1.6f;
            }

            if (coinWithCounter != null) coinWithCounter.alpha = 0;

            if (continueButton != null) continueButton.alpha = 0;

            if (topPanelTransform != null)
            {
                _topUIPosition = topPanelTransform.position;
                // Moves the panel to a height scaled from a 1080-tall reference, keeping x and
                // setting z to 0. For example, a view height of 720 gives 150 × 720 / 1080 = 100.
                topPanelTransform.position = new Vector3(_topUIPosition.x, 150f * uiView.height / 1080f);
            }
            
            if(starsCounter != null) starsCounter.alpha = 0;

            Sequence sequence = DOTween.Sequence();

            // The timeline starts with a 0.3 s pause, then fades in the cover for 0.3 s; when
            // there is no cover, an equal pause keeps the same total length.
            sequence.AppendInterval(0.3f);

            // Play cover appear animation
            var cover = uiView.locationScreen.uiView.cover.transformComponent;
            if (cover != null)
            {
                cover.alpha = 0;
                sequence.Append(DOTween.To(() => cover.alpha, a => cover.alpha = a, 1, 0.3f));
            }
            else
            {
                sequence.AppendInterval(0.3f);
            }
            
            var walletFrontAnimation = components.walletFrontAnimation;
            var walletBackAnimation = components.walletBackAnimation;
            var walletCoinInEffectAnimation = components.walletCoinInEffectAnimation;
            var walletCounterEffectAnimation = components.walletCounterEffectAnimation;
            
            if (walletFrontAnimation != null)
            {
                // The wallet front plays its disappear clip, and OnPlayWalletAnimation hides it
                // once the clip ends.
                walletFrontAnimation.Play("Disappear", OnPlayWalletAnimation);
                walletFrontAnimation.alpha = 1;
            }

            if (walletBackAnimation != null)
            {
                walletBackAnimation.alpha = 0;
            }

            if (walletCoinInEffectAnimation != null)
            {
                walletCoinInEffectAnimation.alpha = 0;
            }

            if (walletCounterEffectAnimation != null)
            {
                walletCounterEffectAnimation.alpha = 0;
            }

            // Play cover animation task
            var coverAnimationTask = _animationFactory.CreateTweenAnimation(sequence);
            // Only this short cover tween is run here; the rest of the animation continues in
            // OnCoverAnimationComplete.
            ExecuteChildTask(coverAnimationTask, OnCoverAnimationComplete);
        }

        protected override void DoManagedDispose()
        {
            _window = null;
            _animationFactory = null;
            _uiController = null;
            _completed = false;
            _topUIPosition = default(Vector3);
        }

        protected override void DoInterrupt()
        {
        }

        /// <summary>
        /// Called after the cover tween ends; the callback does not look at taskResult, so a failed
        /// cover tween still moves on to this stage.
        /// </summary>
        private void OnCoverAnimationComplete(ITaskResult<ITask<object>, object> taskResult)
        {
            var components = _window.animationComponents;
            if (components == null)
            {
                FailWith(AnimationErrorCode.ANIMATED_VIEW_NOT_FOUND, "EndLevelPopupWindow animationComponents is not defined!", Lang.animationErrorPlayFailedMsg);
                return;
            }
            Sequence sequence = DOTween.Sequence();
            
            var starsAnimation = components.starsAnimation;
            var labelTransform = components.labelExcellentTransform;
            var glowAnimation = components.glowAnimation;
            var coinWithCounter = components.coinWithCounterTransform;
            var continueButton = components.continueButtonTransform;
            var topPanelTransform = _uiController.uiView?.topPanelTransform;
            var starsCounter = components.starsCounterTransform;
            
            // Stars animation
            if (starsAnimation != null)
            {
                // The stars clip runs alongside the tween built below, and its completion is one
                // of the two events that finish the animation.
                starsAnimation.Play("Appear", OnStarsAppearComplete);
                starsAnimation.alpha = 1;
            }
            else
            {
                // With no stars to wait for, the latch is set now, so the end of the sequence
                // alone calls Succeed.
                _completed = true;
            }

            // Interval
            sequence.AppendInterval(0.33f);

            // Restore UI position
            if (topPanelTransform != null)
            {
                sequence.Append(DOTween.To(() => topPanelTransform.position,
                    p => topPanelTransform.position = p,
                    _topUIPosition, 0.33f));
            }

            // Excellent LABEL animation
            if (labelTransform != null)
            {
                sequence.Join(DOTween.To(() => labelTransform.alpha,
                    a => labelTransform.alpha = a, 1, 0.16f));

                sequence.Join(DOTween.To(() => labelTransform.scale,
                    s => labelTransform.scale = s, Vector3.one * 1.1f, 0.16f));
                // The label overshoots to scale 1.1, then goes on to the appended scale step,
                // which has a scale-to-one tween joined to it.
                sequence.Append(DOTween.To(() => labelTransform.scale,
                    s => labelTransform.scale = s, Vector3.one * 0.8f, 0.16f));
                sequence.Join(DOTween.To(() => labelTransform.scale,
                    s => labelTransform.scale = s, Vector3.one, 0.16f));
            }

            if (glowAnimation != null)
            {
                // Glow plays Appearance once, then loops Idle, while its scale and alpha are
                // tweened along with the label.
                glowAnimation.Play("Appearance", _ => { glowAnimation.Play("Idle", true); });
                sequence.Join(DOTween.To(() => glowAnimation.scaleX,
                    a => glowAnimation.scaleX = a, 1, 0.16f));
                sequence.Join(DOTween.To(() => glowAnimation.scaleY,
                    a => glowAnimation.scaleY = a, 1, 0.16f));
                sequence.Join(DOTween.To(() => glowAnimation.alpha,
                    a => glowAnimation.alpha = a, 1, 0.16f));
            }

            // Wallet animation
            if (coinWithCounter != null)
            {
                var initialPosition = coinWithCounter.position;
                // The coin counter starts 89 units lower and rises back to its saved position over
                // 0.3 s while it fades in.
                coinWithCounter.position -= Vector3.up * 89;

                sequence.Join(DOTween.To(() => coinWithCounter.alpha,
                    a => coinWithCounter.alpha = a, 1, 0.3f));
                sequence.Join(DOTween.To(() => coinWithCounter.position,
                    s => coinWithCounter.position = s, initialPosition, 0.3f));
            }
            
            // Stars counter animation
            if (starsCounter != null)
            {
                // The stars counter and then the continue button each fade in over 0.33 s, one
                // after the other, at the end of the timeline.
                sequence.Append(DOTween.To(() => starsCounter.alpha,
                    a => starsCounter.alpha = a, 1, 0.33f));
            }
            
            // Continue button animation
            if (continueButton != null)
            {
                sequence.Append(DOTween.To(() => continueButton.alpha,
                    a => continueButton.alpha = a, 1, 0.33f));
            }

            var animationTask = _animationFactory.CreateTweenAnimation(sequence);
            ExecuteChildTask(animationTask, OnSequenceComplete);
        }

        private void OnSequenceComplete(ITaskResult<ITask<object>, object> taskResult)
        {
            // After the animation has left its working phase, a late callback is ignored, so
            // Succeed is never called after completion or interruption.
            if (!isWorkingPhase) return;
            
            if (_completed) Succeed();
            else _completed = true;
        }
        
        /// <summary>
        /// Hides the wallet front after its Disappear clip, so that
        /// EndLevelPopupWindowWalletAnimation can show it again when it plays.
        /// </summary>
        private void OnPlayWalletAnimation(IResult animationResult)
        {
            if (!isWorkingPhase) return;
            
            var walletFrontAnimation = _window?.animationComponents?.walletFrontAnimation;
            if (walletFrontAnimation != null) walletFrontAnimation.alpha = 0;
        }

        private void OnStarsAppearComplete(IResult animationResult)
        {
            if (!isWorkingPhase) return;
            
            // Switches the stars to a looping Idle, then takes part in the same two-party latch as
            // OnSequenceComplete.
            _window?.animationComponents?.starsAnimation?.Play("Idle", true, 1, true);
            
            if (_completed) Succeed();
            else _completed = true;
        }
    }
}
