/*
 * Plays a window's opening animation. Setup stores the window and marks setup complete. DoExecute
 * then builds a DOTween sequence that fades the window in and scales it up from zero. The sequence
 * is wrapped by the factory and run through ExecuteChildTaskAndComplete.
 */
using System;
using DG.Tweening;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Animation
{
    /// <summary>
    /// Анимация открытия окна.
    /// </summary>
    public class OpenWindowAnimation : Zalrelor.Sherlock.Game.View.Animation.Animation
    {
        private IUIAnimationFactory _animationFactory;

        private IUIWindow _window;
        public OpenWindowAnimation([NotNull] IUIAnimationFactory animationFactory)
        {
            _animationFactory = animationFactory ?? throw new ArgumentNullException(nameof(animationFactory));
        }

        public void Setup(IUIWindow window)
        {
            _window = window ?? throw new ArgumentNullException(nameof(window));

            SetupComplete();
        }

        protected override void DoExecute()
        {
            // Without a prior Setup call this check fails, and the window is left untouched.
            if (!CheckIsSetupCompletedOrFail())
            {
                return;
            }
            
            var window = _window;
            var sequence = DOTween.Sequence();

            // для избежания появления окна на 1-ом кадре, который будет на весь экран. Нужно выставить сразу
            window.alpha = 0f;
            window.scale = Vector3.zero;

            // Append starts the sequence with the 0.6 s fade from alpha 0 to 1.
            sequence.Append(DOTween.To(() => window.alpha, a => window.alpha = a, 1f, 0.6f));
            
            // Join runs the scale alongside the fade, so both end together at 0.6 s. OutBack with
            // overshoot 1.04 pushes the scale slightly past one before it settles.
            sequence.Join(DOTween.To(() => window.scale, s => window.scale = s, Vector3.one, 0.6f)
                .SetEase(Ease.OutBack, 1.04f));
            
            ExecuteChildTaskAndComplete(_animationFactory.CreateTweenAnimation(sequence));
        }

        protected override void DoManagedDispose()
        {
            _window = null;
            _animationFactory = null;
        }

        protected override void DoInterrupt()
        {
            
        }
    }
}
