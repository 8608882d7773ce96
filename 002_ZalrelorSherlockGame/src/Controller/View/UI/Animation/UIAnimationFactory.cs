/*
 * Builds the game's UI animations and returns them as IAnimation objects. Simple animations are
 * composed here as DOTween sequences from the Move, Fade and Scale helpers, and CreateAnimation
 * wraps them in a TweenAnimation. Richer animations are resolved through dependency injection and
 * given their targets through Setup. The accumulative bonus methods read the bonus panel through
 * IUIController when they build the animation, and they share
 * AppendAccumulativeBonusProgressAnimation. The random generator and the lazily created coin
 * animation list live as long as the factory and are dropped on dispose.
 */
using System.Collections.Generic;
using DG.Tweening;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation.Panel;
using Zalrelor.Sherlock.Game.View.UI;
using Zalrelor.Sherlock.Game.View.UI.Animation;
using Zalrelor.Sherlock.Game.View.UI.Animation.LevelComplete;
using Zalrelor.Sherlock.Game.View.UI.Animation.LevelStart;
using Zalrelor.Sherlock.Game.View.UI.Animation.Panel;
using Zalrelor.Sherlock.Game.View.UI.Cover;
using Zalrelor.Sherlock.Game.View.UI.Hint.Mission;
using Zalrelor.Sherlock.Game.View.UI.Panel.Goal;
using Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.AccumulativeBonus;
using Zalrelor.Sherlock.Game.View.UI.Panel.Settings;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.Sherlock.Game.View.UI.Window.Level;
using Zalrelor.Sherlock.Game.View.UI.Window.LevelGoals;
using Zalrelor.Sherlock.Game.View.UI.Window.Prize;
using Zalrelor.Sherlock.Game.Component.Tween;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Support.Random;
using JetBrains.Annotations;

using Zalrelor.UnityCoreLib.Core.Logger;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.View.UI.Animation
{
    public class UIAnimationFactory
        : AnimationFactory, IUIAnimationFactory
    {
        /// <summary>
        /// Created on the first coin-fly request and passed to every later coin-fly animation, so
        /// all of them share one list; it is cleared on dispose.
        /// </summary>
        private IList<Zalrelor.Sherlock.Game.View.UI.Animation.UISpineAnimated> _coinsAnimations;
        
        /// <summary>
        /// A single generator made in the constructor and handed to each coin-fly animation.
        /// </summary>
        private IRandomGenerator _randomGenerator;

        public UIAnimationFactory([NotNull] ITweenManager tweenManager,
            [NotNull] IDependencyInjection dependencyInjection) : base(tweenManager, dependencyInjection)
        {
            this._randomGenerator = new RandomGenerator();
        }

        /// <summary>
        /// Both positions share x = -209, so the show is a purely vertical move.
        /// </summary>
        public IAnimation CreateShowNewMissionHintAnimation(IUINewMissionHint hint)
        {
            // The start position is applied instantly with duration 0, then the hint slides down
            // 455 units (210 to -245) over 0.3 seconds.
            var position = new Vector2(-209, 210);
            var centerPosition = new Vector2(-209, -245);

            var sequence = DOTween.Sequence();

            sequence.Append(this.Move(hint, position, 0));
            sequence.Append(this.Move(hint, centerPosition, 0.3F));

            return this.CreateAnimation(sequence);
        }

        public IAnimation CreateHideNewMissionHintAnimation(IUINewMissionHint hint)
        {
            var centerPosition = new Vector2(-209, -245);
            var finishPosition = new Vector2(187, -245);

            var sequence = DOTween.Sequence();

            // Alpha and position are first forced to the shown state, so the hide always starts
            // from a visible, centred hint.
            sequence.Append(this.Fade(hint, 1, 0));
            sequence.Join(this.Move(hint, centerPosition, 0));
            // The fade and the slide to x = 187 run together over 0.4 seconds, because Join
            // attaches to the last appended tween.
            sequence.Append(this.Fade(hint, 0, 0.4F));
            sequence.Join(this.Move(hint, finishPosition, 0.4F));
            // Alpha is restored to 1 at the end, so the next show animation, which only moves the
            // hint, starts opaque.
            sequence.Append(this.Fade(hint, 1, 0));

            return this.CreateAnimation(sequence);
        }

        public IAnimation CreateOpenInvestigationRewardWindowAnimation(IUIInvestigationRewardWindow window)
        {
            // The animation comes from dependency injection and receives its window only through
            // Setup; the other resolve-and-setup methods below follow the same pattern.
            var animation = this.Resolve<ShowInvestigationRewardWindowAnimation>();
            animation.Setup(window);
            return animation;
        }

        public IAnimation CreateCloseInvestigationRewardWindowAnimation(IUIInvestigationRewardWindow window)
        {
            var sequence = DOTween.Sequence();

            // The label fades over 0.1 seconds, and the tweens joined below start at the same
            // moment as this fade.
            sequence.Append(this.Fade(window.closeLabelAnimated, 0F, 0.1F));
            sequence.Join(this.Fade(window.prizesAnimated, 0F, 0.33F));
            sequence.Join(this.Fade(window.titleAnimated, 0F, 0.33F));

            var rays = window.raysColor;
            var glowAnimation = window.glowAnimation;
            
            // The target is white with zero alpha, so the rays fade out through a colour tween.
            var c = Color.white;
            c.a = 0;

            sequence.Join(DOTween.To(
                () => rays.color,
                (color) => rays.color = color,
                c,
                0.33F));

            sequence.Join(DOTween.To(
                () => glowAnimation.scaleX,
                (x) => glowAnimation.scaleX = x,
                1.3F,
                0.23F));

            sequence.Join(DOTween.To(
                () => glowAnimation.scaleY,
                (y) => glowAnimation.scaleY = y,
                1.3F,
                0.23F));

            sequence.Join(DOTween.To(
                () => glowAnimation.scaleX,
                (x) => glowAnimation.scaleX = x,
                1,
                0.1F));

            sequence.Join(DOTween.To(
                () => glowAnimation.scaleY,
                (y) => glowAnimation.scaleY = y,
                1,
                0.1F));

            return this.CreateAnimation(sequence);
        }

        public IAnimation CreateAccumulativeBonusAnimation(bool withDelay = false)
        {
            var sequence = DOTween.Sequence();

            if (withDelay)
            {
                // The optional 0.2 second interval delays the progress tween that follows it.
                sequence.AppendInterval(0.2F);
            }

            // Passing -1 for both values makes the helper read the bonus's current progress and
            // the panel's displayed progress when the animation is built.
            this.AppendAccumulativeBonusProgressAnimation(sequence, -1, -1);

            return this.CreateAnimation(sequence);
        }

        public IAnimation CreateAccumulativeBonusActivateAnimation()
        {
            var uiController = Resolve<IUIController>();
            // The null-conditional chain stops at a missing uiView or locationScreen and leaves
            // bonusPanel null.
            var bonusPanel = uiController.uiView?.locationScreen?.gameUiView.accumulativeBonusView;

            // Activation throws when the panel is missing, while the plain progress animation only
            // logs.
            if (bonusPanel == null)
            {
                throw new System.InvalidOperationException("Accumulative bonus panel can not be found.");
            }

            var zeroProgress = 0F;
            // This is read now, before any tween runs, so the refill target is the bonus progress
            // at build time.
            var currProgress = bonusPanel.currentBonus.progress;

            var sequence = DOTween.Sequence();

            var colorAnimation = bonusPanel.progressColor;

            if (colorAnimation != null)
            {
                var c = Color.white;
                c.a = 0;

                // When a progress colour exists, it fades to transparent over 0.1 seconds and the
                // drain below is joined to that fade.
                sequence.Append(DOTween.To(
                () => colorAnimation.color,
                (color) => colorAnimation.color = color,
                c,
                0.1F));
            }

            // The displayed progress drains to 0 over 0.8 seconds.
            sequence.Join(DOTween.To(
                () => bonusPanel.progress,
                (progress) => bonusPanel.progress = progress,
                0F,
                0.8F
            ));

            // With panelProgress 0, the refill lasts currProgress × SECONDS_PROGRESS; for example,
            // 0.5 gives half of SECONDS_PROGRESS. Unless currProgress is 0, the colour fades back
            // in alongside the refill.
            this.AppendAccumulativeBonusProgressAnimation(sequence, currProgress, zeroProgress);

            return this.CreateAnimation(sequence);
        }

        public IAnimation CreateAccumulativeBonusLightningAnimation(IList<IUIAnimated> pull, IUIAnimated spineAnimated)
        {
            var animation = this.Resolve<AccumulativeBonusLightningAnimation>();
            animation.Setup(pull, spineAnimated);
            return animation;
        }

        public IAnimation CreateOpenLevelCompleteWindowAnimation(IUIEndLevelPopupWindow window, int coins)
        {
            var animation = this.Resolve<OpenLevelCompleteWindowAnimation>();
            animation.Setup(window, coins);
            return animation;
        }

        public IAnimation CreateLevelCompleteCoinsFlyAnimation(IUIEndLevelPopupWindow window, Vector3 position, int count)
        {
            var animation = this.Resolve<LevelCompleteCoinsFlyAnimation>();
            // The ?? creates the coin list on the first call, and later calls reuse the same
            // instance.
            animation.Setup(this._randomGenerator, window, position, count,
                this._coinsAnimations ?? (this._coinsAnimations = new List<Zalrelor.Sherlock.Game.View.UI.Animation.UISpineAnimated>()));
            return animation;
        }

        public IAnimation CreateEndLevelPopupWindowWalletAnimation(IUIEndLevelPopupWindow window, int count = 0)
        {
            var animation = this.Resolve<EndLevelPopupWindowWalletAnimation>();
            animation.Setup(window, count);
            return animation;
        }

        public IAnimation CreateEndLevelPopupWindowStageCompleteAnimation(IUIEndLevelPopupWindow window)
        {
            var animation = this.Resolve<EndLevelPopupWindowStageCompleteAnimation>();
            animation.Setup(window);
            return animation;
        }

        public IEndLevelPopupWindowCloseAnimation CreateEndLevelPopupWindowCloseAnimation(IUIEndLevelPopupWindow window)
        {
            var animation = this.Resolve<EndLevelPopupWindowCloseAnimation>();
            animation.Setup(window);
            return animation;
        }

        public IAnimation CreateOpenLevelGoalsWindowAnimation(IUILevelGoalsWindow window)
        {
            var animation = this.Resolve<LevelGoalsWindowAnimation>();
            animation.Setup(window);
            return animation;
        }

        public IAnimation CreateCloseLevelGoalsWindowAnimation(IUILevelGoalsWindow window)
        {
            if (window == null)
            {
                throw new System.ArgumentNullException(nameof(window));
            }

            var sequence = DOTween.Sequence();

            var canvasView = Resolve<IUIController>().uiView;

            // The cast needs uiView to be a UserInterfaceView or null. A null uiView ends the
            // null-conditional chain with a null transform, and the sequence stays empty.
            var canvasTransform = (RectTransform) ((UserInterfaceView) canvasView)?.GetComponent<Canvas>().transform;

            if (canvasTransform != null && window.animationComponents != null)
            {
                var charactersTransform = window.animationComponents.characterTransform;
                var panelTransform = window.animationComponents.panelTransform;

                var rect = canvasTransform.rect;

                // The target offsets scale with the canvas rect; for example, 960×540 gives topY =
                // 1280×540/1080 = 640 and bottomX = -1200×960/1920 = -600.
                var topY = 1280F * rect.height / 1080F;
                var bottomX = -1200F * rect.width / 1920F;

                var panelPosition = panelTransform.position;
                var charactersPosition = charactersTransform.position;
                
                // The panel first dips 85 units, then rises to topY while the characters slide to
                // bottomX over the same 0.5 seconds.
                sequence.Append(this.Move(panelTransform, panelPosition + Vector3.down * 85, 0.25f));
                sequence.Append(this.Move(panelTransform, new Vector3(panelPosition.x, topY), 0.5f));
                sequence.Join(this.Move(charactersTransform, new Vector3(bottomX, charactersPosition.y), 0.5f));

                // Both positions snap back through zero-duration tweens after the exit, so a
                // reopened window finds both parts in place.
                sequence.Append(this.Move(panelTransform, panelPosition, 0f));
                sequence.Append(this.Move(charactersTransform, charactersPosition, 0f));
            }

            // When the canvas or the animation components are missing, an empty sequence is still
            // returned as an animation.
            return this.CreateTweenAnimation(sequence);
        }

        public IAnimation CreateGoalCollectAnimation(IUIGoalRenderer goalView, bool playSetCompleteState = false)
        {
            var animation = this.Resolve<GoalCollectAnimation>();
            animation.Setup(goalView, playSetCompleteState);
            return animation;
        }

        public IAnimation CreateShowSettingsPanelAnimation(IUISettingsPanel settingsPanel)
        {
            var animation = this.Resolve<ShowSettingsPanelAnimation>();
            animation.Setup(settingsPanel);
            return animation;
        }

        public IAnimation CreateHideSettingsPanelAnimation(IUISettingsPanel settingsPanel)
        {
            var animation = this.Resolve<HideSettingsPanelAnimation>();
            animation.Setup(settingsPanel);
            return animation;
        }

        /// <summary>
        /// Unlike the resolve-and-setup methods above, this one rejects a null window before it
        /// resolves the animation.
        /// </summary>
        public IAnimation CreateOpenWindowAnimation(IUIWindow window)
        {
            if (window == null)
            {
                throw new System.ArgumentNullException(nameof(window));
            }

            var animation = this.Resolve<OpenWindowAnimation>();
            animation.Setup(window);
            return animation;
        }

        public IAnimation CreateCloseWindowAnimation(IUIWindow window)
        {
            if (window == null)
            {
                throw new System.ArgumentNullException(nameof(window));
            }

            var sequence = DOTween.Sequence();

            // Fade and scale to zero run together over 0.33 seconds, with an InBack ease whose
            // overshoot parameter is 1.04.
            sequence.Append(this.Fade(window, 0f, 0.33f));
            sequence
                .Join(Scale(window, Vector3.zero, 0.33f).SetEase(Ease.InBack, 1.04f));
                
                // Alpha 1 and unit scale are restored instantly after the close, so the window can
                // be shown again at full size.
                sequence.Append(this.Fade(window, 1f, 0f))
                    .Join(this.Scale(window, new Vector3(1f, 1f, 1f), 0f));

            return this.CreateAnimation(sequence);
        }

        public IAnimation CreateShowCoverAnimation(IUICover cover)
        {
            if (cover == null)
            {
                throw new System.ArgumentNullException(nameof(cover));
            }

            var sequence = DOTween.Sequence();

            var coverTransform = cover.transformComponent;

            // A cover without a transform component gets an empty sequence, so the returned
            // animation tweens nothing.
            if (coverTransform != null)
            {
                // Alpha is forced to 0 first, so the 0.5 second fade-in always starts from
                // invisible.
                sequence.Append(this.Fade(coverTransform, 0f, 0f));
                sequence.Append(this.Fade(coverTransform, 1f, 0.5f));
            }

            return this.CreateAnimation(sequence);
        }

        public IAnimation CreateHideCoverAnimation(IUICover cover)
        {
            if (cover == null)
            {
                throw new System.ArgumentNullException(nameof(cover));
            }

            var sequence = DOTween.Sequence();
            
            var coverTransform = cover.transformComponent;
            
            if (coverTransform != null)
            {
                sequence.Append(this.Fade(coverTransform, 0f, 0.3f));
            }

            return this.CreateAnimation(sequence);
        }

        public IAnimation CreateRestartLevelWindowAnimation(IUIStartLevelWindow window, StartLevelWindowState windowState)
        {
            var animation = this.Resolve<RestartLevelWindowAnimation>();
            animation.Setup(window, windowState);
            return animation;
        }

        public IAnimation CreateCloseRestartLevelWindowAnimation(IUIStartLevelWindow window)
        {
            // A null window is rejected before the composite is built.
            if (window == null)
            {
                throw new System.ArgumentNullException(nameof(window));
            }

            // Slot 0 holds the window close and slot 1 the character exit; both run in parallel as
            // the first step of the composite.
            var animations = new IAnimation[2];
            var composite = this.CreateSequenceAnimation();

            animations[0] = this.CreateCloseWindowAnimation(window);

            var animationComponents = window.animationComponents;

            var canvasView = this.Resolve<IUIController>().uiView;

            if (animationComponents != null  && canvasView != null)
            {
                // The shift scales with the canvas width; for example, a width of 960 gives
                // 543×960/1920 = 271.5 units to the left.
                var shift = 543F * canvasView.width / 1920F;
                
                var characterTransform = animationComponents.characterTransform;
                
                var position = characterTransform.position;
                var shiftedPosition = position;
                shiftedPosition.x   -= shift;

                var sequence = DOTween.Sequence();

                // The character slide and the three fades share the same 0.33 seconds as the
                // window close.
                sequence.Append(this.Move(characterTransform, shiftedPosition, 0.33F));

                sequence.Join(this.Fade(animationComponents.cloudAnimation, 0, 0.33F));
                sequence.Join(this.Fade(animationComponents.unlimHeartAnimation, 0, 0.33F));
                sequence.Join(this.Fade(animationComponents.brokenHeartAnimation, 0, 0.33F));

                animations[1] = this.CreateTweenAnimation(sequence);

                composite.Add(this.CreateParallelAnimation(animations));
                
                // The second step restores the three faded parts to alpha 1 with zero duration
                // once the parallel exit has finished.
                var sequence2 = DOTween.Sequence();
                
                sequence.Append(this.Move(characterTransform, position, 0F));
                sequence2.Join(this.Fade(animationComponents.cloudAnimation, 1, 0F));
                sequence2.Join(this.Fade(animationComponents.unlimHeartAnimation, 1, 0F));
                sequence2.Join(this.Fade(animationComponents.brokenHeartAnimation, 1, 0F));
                
                composite.Add(this.CreateTweenAnimation(sequence2));
            }
            else
            {
                // Each missing dependency is logged separately. The method then falls back to a
                // freshly built plain close animation and drops the composite.
                if (animationComponents == null)
                {
                    LogUtil.Error("animationComponents not defined!", nameof(UIAnimationFactory),
                        nameof(CreateCloseRestartLevelWindowAnimation));
                }
                    
                if (canvasView == null)
                {
                    LogUtil.Error("User interface view not found.", nameof(UIAnimationFactory),
                        nameof(CreateCloseRestartLevelWindowAnimation));
                }
                
                return this.CreateCloseWindowAnimation(window);
            }

            return composite;
        }
        
        protected override void DoManagedDispose()
        {
            // Clearing drops the shared coin animation references before the list itself is
            // released.
            this._coinsAnimations?.Clear();
            this._coinsAnimations = null;
            
            this._randomGenerator = null;
        }

        private IAnimation CreateAnimation(Tween tween)
        {
            // Tweens built by this class are handed to the tween manager resolved through
            // dependency injection and run in DOTween's normal update.
            return new TweenAnimation(this.Resolve<ITweenManager>(), tween, UpdateType.Normal);
        }
        
        /// <summary>
        /// A time of 0 makes these helpers an instant set at the point where the sequence reaches
        /// them; the methods above use this for starts and resets.
        /// </summary>
        private Tween Move(IPositionObject obj, Vector3 to, float time)
        {
            return DOTween.To(
                () => obj.position,
                (p) => obj.position = p, 
                to,
                time);
        }

        private Tween Fade(IAlphaObject obj, float to, float time)
        {
            return DOTween.To(
                () => obj.alpha,
                (a) => obj.alpha = a, 
                to,
                time);
        }

        private Tween Scale(IScaleObject obj, Vector3 to, float time)
        {
            return DOTween.To(
                () => obj.scale,
                (s) => obj.scale = s, 
                to,
                time);
        }

        /// <summary>
        /// Tweens the panel's displayed progress to bonusProgress, taking time in proportion to the
        /// gap. For example, bonusProgress 0.8 and panelProgress 0.3 give a duration of 0.5 ×
        /// SECONDS_PROGRESS. A negative argument means the current value is used.
        /// </summary>
        private void AppendAccumulativeBonusProgressAnimation(Sequence sequence, float bonusProgress = -1, float panelProgress = -1)
        {
            var uiController = Resolve<IUIController>();
            var bonusPanel = uiController.uiView?.locationScreen?.gameUiView.accumulativeBonusView;

            if (bonusPanel != null)
            {
                var bonus = bonusPanel.currentBonus;
                var colorAnimation = bonusPanel.progressColor;

                // Only negative values are replaced, so an explicit 0 is kept as a real target or
                // start.
                if (bonusProgress < 0)
                {
                    bonusProgress = bonus.progress;
                }

                if (panelProgress < 0)
                {
                    panelProgress = bonusPanel.progress;
                }

                // The duration is linear in the progress gap, so equal values give a zero-length,
                // instant tween.
                var duration = (bonusProgress - panelProgress) * UIAccumulativeBonus.SECONDS_PROGRESS;

                sequence.Append(DOTween.To(
                    () => bonusPanel.progress,
                    (progress) => bonusPanel.progress = progress,
                    bonusProgress,
                    duration
                ));
                
                // Without a progress colour, only the fill tween is added.
                if (colorAnimation != null)
                {
                    var c = Color.white;

                    // Reaching 0 appends a fade of the colour to transparent after the fill.
                    // Starting from 0 instead joins a fade to opaque white with the fill, so the
                    // colour appears as the progress grows.
                    if (bonusProgress.Equals(0))
                    {
                        c.a = 0;

                        sequence.Append(DOTween.To(
                            () => colorAnimation.color,
                            (color) => colorAnimation.color = color,
                            c,
                            0.1F));
                    }
                    else if (panelProgress.Equals(0))
                    {
                        sequence.Join(DOTween.To(
                            () => colorAnimation.color,
                            (color) => colorAnimation.color = color,
                            c,
                            0.1F));
                    }
                }
            }
            else
            {
                // A missing panel is only logged, so the caller still gets its sequence, just
                // without the progress tween.
                ULog.Error("Accumulate bonus panel not found!");
            }
        }
    }
}
