/*
 * Animates the moves counter changing to a new value. CreateTween clones the moves label under the
 * same parent and puts the current count on the clone. The original label is hidden at once and is
 * faded back in after it receives the new count. Meanwhile the clone pops in scale, fades out and
 * is destroyed when the sequence ends. Everything is offset by an optional start delay.
 */
using DG.Tweening;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Tween;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.GamePanel;
using JetBrains.Annotations;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation.Panel
{
    /// <summary>
    /// Анимация уменьшения доступных ходов.
    /// </summary>
    public class MovesCountAnimation : TweenAnimation
    {
        #region Поля

        private IObjectManager _objectManager;
        private IUIGamePanel _gamePanel;
        /// <summary>
        /// New count shown on the original label; must be zero or more.
        /// </summary>
        private int _movesCount;
        private float _delaySeconds;
        /// <summary>
        /// Kept in a field because several sequence callbacks need the clone.
        /// </summary>
        private Transform _newTransform;

        #endregion

        #region Конструкторы

        public MovesCountAnimation(
            [NotNull] ITweenManager tweenManager,
            [NotNull] IObjectManager objectManager,
            [NotNull] IUIGamePanel gamePanel,
            int movesCount,
            float delaySeconds = 0f) : base(tweenManager, updateType: UpdateType.Manual)
        {
            if (objectManager == null) throw new ArgumentNullException(nameof(objectManager));
            if (gamePanel == null) throw new ArgumentNullException(nameof(gamePanel));
            if (movesCount < 0) throw new ArgumentOutOfRangeException(nameof(movesCount));
            if (delaySeconds < 0) throw new ArgumentOutOfRangeException(nameof(delaySeconds));

            _objectManager = objectManager;
            _gamePanel = gamePanel;
            _movesCount = movesCount;
            _delaySeconds = delaySeconds;
        }

        #endregion

        #region Методы

        protected override Tween CreateTween()
        {
            // Copy the moves label
            var lbl = _gamePanel.GetMovesLabel();
            // The clone starts inactive so it is not seen until its text is set.
            _newTransform = _objectManager.Instantiate<Transform>(lbl, lbl.transform.parent);
            var newLbl = _newTransform.gameObject;
            newLbl.SetActive(false);   // It'll fix some artifacts before fade animation effect

            // Runs at the delay and has no duration of its own: it reanchors the clone, hides the
            // original label and shows the clone.
            var newLabelFadingInSequence = DOTween.Sequence();
            newLabelFadingInSequence.AppendCallback(() =>
            {
                // Change pivot of the copied label for the `scale` animation further
                var origLbl = lbl.GetComponent<RectTransform>();
                var lblTransform = _newTransform.GetComponent<RectTransform>();
                var pivot = lblTransform.pivot;
                // Pivot x becomes 0.5 so the scale pop grows from the horizontal center. The
                // position is then moved by half the original label's width, positive x, to make
                // up for the pivot change.
                pivot.x = 0.5f;
                lblTransform.pivot = pivot;

                // Move the copied label to the left for the `scale` animation further
                var origPosition = lblTransform.localPosition;
                lblTransform.localPosition = new Vector3(origPosition.x + origLbl.rect.width * 0.5f, origPosition.y);
            });
            newLabelFadingInSequence.Append(lbl.GetComponent<TextMeshProUGUI>()?.DOFade(0, 0));
            newLabelFadingInSequence.AppendCallback(() =>
            {
                newLbl.GetComponent<TextMeshProUGUI>().text = _gamePanel.moveCount.ToString();
                newLbl.SetActive(true);
            });

            // Pop of 1.2 over 0.2 s, then back to 1 over 0.1 s. It is appended after the delay,
            // and the clone's 0.3 s fade-out is joined to run beside it.
            var labelScaleAnimationSequence = DOTween.Sequence();
            labelScaleAnimationSequence.Append(_newTransform.DOScale(1.2f, 0.2f));
            labelScaleAnimationSequence.Append(_newTransform.DOScale(1, 0.1f));

            var originalLabelFadingOutSequence = DOTween.Sequence();
            // The original label gets the new count while it is still transparent, then fades back
            // to full alpha over 0.15 s.
            originalLabelFadingOutSequence.AppendCallback(() => _gamePanel.moveCount = _movesCount);
            originalLabelFadingOutSequence.Append(lbl.GetComponent<TextMeshProUGUI>()?.DOFade(1, 0.15f));

            // Example with a delay of 0: the pop and clone fade run from 0 to 0.3 s. The original
            // label updates at 0.25 s and is opaque by 0.4 s, and the clone is destroyed at 0.4 s,
            // when the sequence ends.
            var sequence = DOTween.Sequence();
            sequence.Insert(_delaySeconds, newLabelFadingInSequence);
            sequence.Append(labelScaleAnimationSequence);
            sequence.Join(_newTransform.GetComponent<TextMeshProUGUI>()?.DOFade(0, 0.3f));
            sequence.Insert(_delaySeconds + 0.25f, originalLabelFadingOutSequence);
            sequence.AppendCallback(() =>
            {
                _objectManager.Destroy(_newTransform.gameObject);
            });

            return sequence;
        }

        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();

            _objectManager = null;
            _gamePanel = null;
        }

        #endregion
    }
}
