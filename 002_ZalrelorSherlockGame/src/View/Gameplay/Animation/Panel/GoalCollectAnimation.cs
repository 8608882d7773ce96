/*
 * Feedback for collecting a goal item in the goals panel. Setup stores the goal renderer and picks
 * which spine clip to start; DoExecute then fires that clip without waiting for it. It also builds
 * a DOTween pulse on the goal icon. The task's completion follows the pulse, which runs as a child
 * tween task, not the spine clip.
 */
using DG.Tweening;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.View.UI.Animation;
using Zalrelor.Sherlock.Game.View.UI.Panel.Goal;
using System;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation.Panel
{
    /// <summary>
    /// Анимация сбора предмета окна целей.
    /// </summary>
    public class GoalCollectAnimation : Zalrelor.Sherlock.Game.View.Animation.Animation
    {
        #region Поля

        private IUIAnimationFactory _animationFactory;

        private IUIGoalRenderer _goalView;
        /// <summary>
        /// true plays the check-mark clip; false plays the add effect.
        /// </summary>
        private bool _playSetCompleteState;

        #endregion

        #region Конструкторы

        public GoalCollectAnimation(
            IUIAnimationFactory animationFactory)
        {
            if (animationFactory == null) throw new ArgumentNullException(nameof(animationFactory));

            _animationFactory = animationFactory;
        }

        #endregion

        #region Методы

        public void Setup(
            IUIGoalRenderer goalView,
            bool playSetCompleteState = false)
        {
            if (goalView == null) throw new ArgumentNullException(nameof(goalView));

            _goalView = goalView;
            _playSetCompleteState = playSetCompleteState;
            SetupComplete();
        }

        protected override void DoExecute()
        {
            if (!CheckIsSetupCompletedOrFail()) return;

            // "GoalCollectedMark" on the check-mark animator, or "GoalAdd" on the effect animator.
            if (_playSetCompleteState)
                _goalView.checkMarkAnimation.Play("GoalCollectedMark");
            else
                _goalView.effectAnimation.Play("GoalAdd");

            // Pulse: the icon scale goes from its current value to 0.8 over 0.15 s, then to 1 over
            // 0.15 s, 0.3 s in all. The end scale is always 1, not the starting scale.
            var sequence = DOTween.Sequence();
            var icon = _goalView.iconTransform;
            sequence.Append(DOTween.To(() => icon.scale, s => icon.scale = s,
                Vector3.one * 0.8f, 0.15f));
            sequence.Append(DOTween.To(() => icon.scale, s => icon.scale = s,
                Vector3.one, 0.15f));

            // The tween is wrapped so this task ends together with the pulse.
            var animation = _animationFactory.CreateTweenAnimation(sequence);
            ExecuteChildTaskAndComplete(animation);
        }

        protected override void DoManagedDispose()
        {
            _animationFactory = null;
            _goalView = null;
            _playSetCompleteState = false;
        }

        protected override void DoInterrupt()
        {
        }

        #endregion
    }
}
