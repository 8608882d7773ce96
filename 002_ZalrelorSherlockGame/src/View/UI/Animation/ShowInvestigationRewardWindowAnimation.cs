/*
 * Plays the reward window's appearance. DoExecute caches the window's animated parts, puts them
 * into a hidden start pose, listens to the present Spine animation's events and plays its
 * "Appearance" clip. The events "Flyed", "Opening" and "Opened" each build a DOTween sequence that
 * is run as a child task. Those sequences bring in the title, then the prizes together with the
 * rays, then the close label. Success waits for both the present clip and the rays appearance to
 * finish.
 */
using System;
using DG.Tweening;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.UI.Layout;
using Zalrelor.Sherlock.Game.View.UI.Window.Prize;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Animation
{
    /// <summary>
    /// Анимация появления окна с наградой за расследование.
    /// </summary>
    public class ShowInvestigationRewardWindowAnimation : Zalrelor.Sherlock.Game.View.Animation.Animation
    {
        private IAnimationFactory _animationFactory;
        
        private IUIInvestigationRewardWindow _window;
        
        private ITransformComponent _closeLabel;
        private ITransformComponent _title;
        private ITransformComponent _prizes;
        private IUISpineAnimatedColor _rays;

        private IUILayoutGroup _rewardGroup;

        private IUIAnimated _presentAnimation;
        private IUIAnimated _raysAnimation;

        /// <summary>
        /// Set by whichever of the present clip or the rays appearance completes first. The second
        /// one to complete then calls Succeed. For example, present finishes, so the flag becomes
        /// true; rays then finish, so Succeed runs.
        /// </summary>
        private bool _completed;
        
        public ShowInvestigationRewardWindowAnimation([NotNull] IAnimationFactory animationFactory)
        {
            if (animationFactory == null)
            {
                throw new ArgumentNullException(nameof(animationFactory));
            }

            _animationFactory = animationFactory;
        }

        public void Setup([NotNull] IUIInvestigationRewardWindow window)
        {
            if (window == null)
            {
                throw new ArgumentNullException(nameof(window));
            }

            _window = window;

            SetupComplete();
        }

        protected override void DoExecute()
        {
            if (!CheckIsSetupCompletedOrFail())
            {
                return;
            }
            
            var window = _window;

            // Parts are cached in fields because the event handlers and OnComplete work on them
            // after DoExecute returns.
            _presentAnimation = window.presentAnimation;
            _raysAnimation = window.glowAnimation;
            _closeLabel = window.closeLabelAnimated;
            _title = window.titleAnimated;
            _prizes = window.prizesAnimated;
            _rays = window.raysColor;
            _rewardGroup = window.rewardLayoutGroup;
            
            // White with zero alpha hides the rays until "Opening" sets them to opaque white.
            var _whiteClear = Color.white;
            _whiteClear.a = 0;
            
            _closeLabel.alpha = 0;
            
            _title.alpha = 0;
            _title.scale = Vector3.zero;
            // The title starts low at y 115. "Flyed" lifts it to 320 and settles it at 296.
            _title.position = new Vector2(30, 115);
            
            _prizes.alpha = 0;
            // The prizes start at one tenth scale, slightly raised at y 33. "Opening" brings them
            // to full size at y 0.
            _prizes.scale = new Vector3(0.1f, 0.1f, 0.1f);
            _prizes.position = new Vector2(30, 33);

            _rays.color = _whiteClear;
            // Negative spacing pulls the reward items together. "Opening" spreads them out to 29
            // over 0.33 s.
            _rewardGroup.spacing = -234f;

            // Subscribed before Play so that events raised during the clip reach
            // PresentEventsHandler.
            _presentAnimation.AddEventListener(PresentEventsHandler);
            _presentAnimation.Play("Appearance", OnCompletePresentAnimation, 1f, true, -1f);
        }

        /// <summary>
        /// Runs when the animation ends in any way, so the listener is always removed here.
        /// </summary>
        protected override void OnComplete()
        {
            _window.presentAnimation.RemoveEventListener(PresentEventsHandler);
            
            // On an error every part is snapped to the values the tweens would have reached. This
            // way the window is not left half hidden: title at (30, 296), prizes at (30, 0) with
            // scale 1, rays white and spacing 29.
            if (result.error != null)
            {
                _closeLabel.alpha = 1;

                _title.alpha = 1;
                _title.scale = Vector3.one;
                _title.position = new Vector2(30, 296);

                _prizes.alpha = 1;
                _prizes.scale = Vector3.one;
                _prizes.position = new Vector2(30, 0);

                _rays.color = Color.white;
                _rewardGroup.spacing = 29;
            }
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _animationFactory = null;
            
            _window = null;
            
            _closeLabel = null;
            _title = null;
            _prizes = null;
            _rays = null;
            
            _rewardGroup = null;
            
            _presentAnimation = null;
            _raysAnimation = null;
        }

        /// <summary>
        /// Events arriving after the animation has left its working phase are ignored. An
        /// unrecognised id leaves the sequence empty, and that empty sequence is still run.
        /// </summary>
        private void PresentEventsHandler(string eventId)
        {
            if (!isWorkingPhase)
            {
                return;
            }
            
            var sequence = DOTween.Sequence();
            
            switch (eventId)
                {
                    // The title fades in over 0.2 s while growing to 1.08 and rising to y 320.
                    // Over the next 0.134 s it shrinks back to 1 and drops to y 296, so the whole
                    // move takes 0.334 s.
                    case "Flyed": 
                        sequence.Append(Fade(_title, 1, 0.2f));
                        sequence.Join(Scale(_title, new Vector3(1.08f, 1.08f, 1), 0.2f));
                        sequence.Join(Move(_title, new Vector2(30, 320), 0.2f));
                        
                        sequence.Append(Scale(_title, Vector3.one, 0.134f));
                        sequence.Join(Move(_title, new Vector2(30, 296), 0.134f));
                        break;
                    case "Opening":
                        // A zero-length fade makes the prizes opaque at once. Spacing and the 1.05
                        // scale then run for 0.33 s, in parallel with sequence2.
                        sequence.Append(Fade(_prizes, 1, 0));
                        sequence.Join(Space(_rewardGroup, 29, 0.33f));
                        sequence.Join(Scale(_prizes, new Vector3(1.05f, 1.05f, 1), 0.33f));

                        var sequence2 = DOTween.Sequence();
                        
                        // Rises to y 80 in 0.13 s, then drops to 0 in 0.2 s. This matches the 0.33
                        // s of the joined tweens.
                        sequence2.Append(Move(_prizes, new Vector2(30, 80), 0.13f));
                        sequence2.Append(Move(_prizes, new Vector2(30, 0), 0.2f));

                        sequence.Join(sequence2);
                        
                        sequence.Append(Scale(_prizes, Vector3.one, 0.1f));
                        
                        // The rays become visible at once, and their appearance clip starts. Its
                        // completion is the second signal needed before Succeed.
                        _rays.color = Color.white;
                        _raysAnimation.Play("Appearance", OnRaysAppearanceComplete, 1f, false, -1f);
                        break;
                    case "Opened":
                        // The close label appears at once and then bounces through scales 1.1,
                        // 0.91, 1.05, 0.93 and 1. That takes 0.1 + 3 × 0.13 + 0.2 = 0.69 s.
                        sequence.Append(Fade(_closeLabel, 1, 0));
                        sequence.Join(Scale(_closeLabel, new Vector3(1.1f, 1.1f, 1), 0.1f));
                        
                        sequence.Append(Scale(_closeLabel, new Vector3(0.91f, 0.91f, 1), 0.13f));
                        sequence.Append(Scale(_closeLabel, new Vector3(1.05f, 1.05f, 1), 0.13f));
                        sequence.Append(Scale(_closeLabel, new Vector3(0.93f, 0.93f, 1), 0.13f));
                        sequence.Append(Scale(_closeLabel, Vector3.one, 0.2f));
                        break;
                }
            
            // ExecuteChildTask, not the completing variant, so finishing these tweens does not end
            // this animation.
            this.ExecuteChildTask(_animationFactory.CreateTweenAnimation(sequence));
        }

        private void OnCompletePresentAnimation(IResult animationResult)
        {
            if (!isWorkingPhase)
            {
                return;
            }
            
            // Success here only counts toward completion. An error fails the whole animation at
            // once.
            if (animationResult.error == null)
            {
                if (_completed)
                {
                    Succeed();
                }

                _completed = true;
            }
            else
            {
                FailWith(AnimationErrorCode.PLAY_FAILED_UNKNOWN, "Play animation Present failed.",
                    Lang.animationErrorPlayFailedMsg, animationResult.error);
            }
        }

        private void OnRaysAppearanceComplete(IResult animationResult)
        {
            if (!isWorkingPhase)
            {
                return;
            }
            
            if (animationResult.error == null)
            {
                // After its appearance the rays switch to a looping "Idle" clip, which keeps
                // playing after this animation succeeds.
                _raysAnimation.Play("Idle", loop: true);
                
                if (_completed)
                {
                    Succeed();
                }

                _completed = true;
            }
            else
            {
                FailWith(AnimationErrorCode.PLAY_FAILED_UNKNOWN, "Play animation Glow failed.",
                    Lang.animationErrorPlayFailedMsg, animationResult.error);
            }
        }

        /// <summary>
        /// Each helper tweens one property of the given object through getter and setter lambdas
        /// with DOTween.To.
        /// </summary>
        private Tween Space(IUILayoutGroup obj, float to, float time)
        {
            return DOTween.To(() => obj.spacing, s => obj.spacing = s, to, time);
        }

        private Tween Move(IPositionObject obj, Vector3 to, float time)
        {
            return DOTween.To(() => obj.position, p => obj.position = p, to, time);
        }

        private Tween Fade(IAlphaObject obj, float to, float time)
        {
            return DOTween.To(() => obj.alpha, a => obj.alpha = a, to, time);
        }

        private Tween Scale(IScaleObject obj, Vector3 to, float time)
        {
            return DOTween.To(() => obj.scale, s => obj.scale = s, to, time);
        }
    }
}
