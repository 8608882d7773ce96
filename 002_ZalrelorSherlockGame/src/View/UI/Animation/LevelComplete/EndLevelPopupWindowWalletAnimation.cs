/*
 * Plays the coin-in effect on the end-level popup's wallet and counts the shown coin total up to a
 * target. DoExecute starts the back and front wallet clips and listens for named events from the
 * front clip. "CoinInEffectReady" shows the coin-in effect, and "CounterEffectReady" starts a
 * counter effect and a tween of window.coins toward _count. The animation succeeds once both the
 * front clip and that tween have finished, with _completed marking the first of the two.
 * OnComplete detaches the listener and hides the effect layers.
 */
using System;
using DG.Tweening;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.UI.Window.Level;
using JetBrains.Annotations;
using UnityEngine;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using Lang = Zalrelor.Sherlock.Game.Controller.Localization.Generated.Lang;

namespace Zalrelor.Sherlock.Game.View.UI.Animation.LevelComplete
{
    public class EndLevelPopupWindowWalletAnimation : Zalrelor.Sherlock.Game.View.Animation.Animation
    {
        /// <summary>
        /// When the coins still to add come to at least this many, the long counter effect is
        /// played instead of the short one.
        /// </summary>
        private const int MIN_COINS_FOR_LONG_EFFECT = 3;

        private IUIEndLevelPopupWindow _window;
        /// <summary>
        /// The target coin total shown at the end, not the number of coins added; the amount added
        /// is found in the event handler as _count minus window.coins.
        /// </summary>
        private int _count;
        private IAnimationFactory _animationFactory;
        private bool _completed = false;

        public EndLevelPopupWindowWalletAnimation(IAnimationFactory animationFactory)
        {
            _animationFactory = animationFactory ?? throw new ArgumentNullException(nameof(animationFactory));
        }
        
        public void Setup([NotNull]IUIEndLevelPopupWindow window, int count = 0)
        {
            _window = window ?? throw new ArgumentNullException(nameof(window));
            _count = count;

            SetupComplete();
        }

        protected override void DoExecute()
        {
            if (CheckIsSetupCompletedOrFail())
            {
                if (_window.animationComponents != null)
                {
                    var walletBackAnimation = _window.animationComponents.walletBackAnimation;
                    var walletFrontAnimation = _window.animationComponents.walletFrontAnimation;
                    if (walletBackAnimation != null && walletFrontAnimation != null)
                    {
                        // Subscribed before the clips start so that no early event is missed; the
                        // listener is removed after the counter event or in OnComplete.
                        walletFrontAnimation.AddEventListener(AnimationEventHandler);
                        
                        walletBackAnimation.Play("CoinInBack", false, 1, true);
                        // The front clip's completion is one of two endpoints; the other is the
                        // coin tween started from the counter event.
                        walletFrontAnimation.Play("CoinInFront", OnWalletAnimationComplete);

                        walletBackAnimation.alpha = 1;
                        walletFrontAnimation.alpha = 1;
                    }
                    else
                    {
                        FailWith(AnimationErrorCode.ANIMATED_VIEW_NOT_FOUND, "EndLevelPopupWindow one of animations is null!", Lang.animationErrorAnimatedViewNotFoundMsg);
                    }
                }
                else
                {
                    FailWith(AnimationErrorCode.ANIMATED_VIEW_PARENT_NOT_FOUND, "EndLevelPopupWindow animationComponents is null!", Lang.animationErrorAnimatedViewNotFoundMsg);
                }
            }
        }
        
        protected override void OnComplete()
        {
            // Clean-up runs after the base completion, and it returns early when no components
            // exist to tidy.
            base.OnComplete();

            var components = _window.animationComponents;
            if (components == null) return;

            var walletCoinInEffectAnimation = components.walletCoinInEffectAnimation;
            var walletCounterEffectAnimation = components.walletCounterEffectAnimation;
            var walletFrontAnimation = components.walletFrontAnimation;
            walletFrontAnimation?.RemoveEventListener(AnimationEventHandler);
            
            if (walletCoinInEffectAnimation != null)
            {
                walletCoinInEffectAnimation.alpha = 0;
            }

            if (walletCounterEffectAnimation != null)
            {
                walletCounterEffectAnimation.alpha = 0;
            }
        }
        
        protected override void DoInterrupt()
        {
        }
        
        protected override void DoManagedDispose()
        {
            _window = null;
            _animationFactory = null;
            _completed = false;
        }
        
        private void OnWalletAnimationComplete(IResult animationResult)
        {
            if (!isWorkingPhase) return;
            
            // If the counter event never fires, the coin tween never starts, and this latch alone
            // never reaches Succeed.
            if (_completed) Succeed();
            else _completed = true;
        }

        private void AnimationEventHandler(string eventId)
        {
            if (!isWorkingPhase) return;
            
            var window = _window;
            var components = window.animationComponents;
            
            if (components != null)
            {
                var coinInEffectAnimation = components.walletCoinInEffectAnimation;
                var labelTransform = components.walletLabelTransform;

                switch (eventId)
                {
                    case "CoinInEffectReady":
                        if (coinInEffectAnimation != null)
                        {
                            coinInEffectAnimation.Play("CoinInEffect", false, 1, true);
                            coinInEffectAnimation.alpha = 1;
                        }
                        else
                        {
                            ULog.Error("EndLevelPopupWindowWallet coinInEffectAnimation is null");
                        }
                        break;
                    case "CounterEffectReady":
                        var animationDuration = 0.45f;
                        Sequence sequence = DOTween.Sequence();
                        // Chooses the counter effect from the coins still to add. For example,
                        // with _count 10 and 8 coins shown, delta is 2 and the short
                        // "CounterEffect" plays; with 7 shown, delta is 3 and "CounterEffectLong"
                        // plays.
                        var delta = _count - window.coins;
                        string counterAnimationId = delta < MIN_COINS_FOR_LONG_EFFECT ? "CounterEffect" : "CounterEffectLong";
                        var counterEffectAnimation = components.walletCounterEffectAnimation;
                        if (counterEffectAnimation != null)
                        {
                            counterEffectAnimation.Play(counterAnimationId, false, 1, true);
                            counterEffectAnimation.alpha = 1;
                        }

                        // Tweens the shown coin count from its current value to _count over 0.45
                        // s. It never goes down: a nearer coin of a later, higher total can land
                        // before this one.
                        sequence.Join(DOTween.To(() => window.coins,
                            c => window.coins = Math.Max(window.coins, c), _count, animationDuration));

                        if (labelTransform != null)
                        {
                            // The wallet label grows to 1.2 over 0.1 s alongside the count, fades
                            // in if it is fully hidden, then the appended step brings it back to
                            // scale 1.
                            sequence.Join(DOTween.To(() => labelTransform.scale,
                                s => labelTransform.scale = s, Vector3.one * 1.2f, 0.1f));
                            if (labelTransform.alpha.Equals(0f))
                            {
                                sequence.Join(DOTween.To(() => labelTransform.alpha,
                                    a => labelTransform.alpha = a, 1, 0.1f));
                            }
                            sequence.Append(DOTween.To(() => labelTransform.scale,
                                s => labelTransform.scale = s, Vector3.one, 0.1f));
                        }
                        else
                        {
                            ULog.Error($"EndLevelPopupWindowWallet walletLabelTransform is null!");
                        }

                        // The coin and label tween runs as a child task, and its completion closes
                        // the second half of the latch.
                        var animation = _animationFactory.CreateTweenAnimation(sequence);
                        ExecuteChildTask(animation, OnAddCoinsComplete);

                        var walletFrontAnimation = components.walletFrontAnimation;
                        // Unsubscribes after the first counter event so that no further event
                        // starts a second coin tween.
                        walletFrontAnimation?.RemoveEventListener(AnimationEventHandler);
                        break;
                    default:
                        ULog.Error($"Event {eventId} is not defined!");
                        break;
                }
            }
            else
            {
                ULog.Error($"EndLevelPopupWindowWallet animationComponents not found!");
            }
        }

        private void OnAddCoinsComplete(ITaskResult<ITask<object>, object> taskResult)
        {
            if (!isWorkingPhase) return;
            
            // An error from the tween is only logged; the latch still moves forward, so a failed
            // count-up does not stop the animation from succeeding.
            if (taskResult.error != null) ULog.Error(taskResult.error.description);
            if (_completed) Succeed();
            else _completed = true;
        }
    }
}
