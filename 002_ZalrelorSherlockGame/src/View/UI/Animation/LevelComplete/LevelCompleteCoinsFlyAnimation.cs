/*
 * Animates one coin from a given start position to the end-level popup's wallet, then runs the
 * wallet's coin-count animation. Setup supplies the random source, window, start point, coin count
 * and an optional pool of coin views, and must run before execution. DoExecute takes a coin from
 * the pool or clones the window's coin template, then flies it along a three-point Bezier arc
 * while scaling it up. OnFlyCoinPrepareComplete then drops the coin into the wallet in parallel
 * with the wallet animation. Last, OnFlyCoinComplete hides the coin and puts it back in the pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Zalrelor.Sherlock.Game.Component.BezierCurves;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Tween;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.UI;
using Zalrelor.Sherlock.Game.View.UI.Window.Level;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.Sherlock.Support.Random;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Animation.LevelComplete
{
    public class LevelCompleteCoinsFlyAnimation : Sherlock.Game.View.Animation.Animation
    {
        private IRandomGenerator _randomGenerator;

        private IObjectManager _objectManager;

        private IUIEndLevelPopupWindow _window;

        private IUIAnimationFactory _animationFactory;

        private ICommonTaskFactory _commonTaskFactory;

        private Vector3 _position;

        /// <summary>
        /// Passed to the wallet animation once the coin has arrived.
        /// </summary>
        private int _count;

        /// <summary>
        /// The coin in flight, set in DoExecute and cleared when the coin is returned to the pool.
        /// </summary>
        private UISpineAnimated _currentAnimation;

        /// <summary>
        /// The caller owns this pool; coins are taken from it and added back after landing.
        /// </summary>
        [CanBeNull]
        private IList<UISpineAnimated> _coinsAnimations;

        public LevelCompleteCoinsFlyAnimation([NotNull] IObjectManager objectManager,
            [NotNull] ICommonTaskFactory commonTaskFactory,
            [NotNull] IUIAnimationFactory animationFactory)
        {
            _objectManager = objectManager ?? throw new ArgumentNullException(nameof(objectManager));
            _commonTaskFactory = commonTaskFactory ?? throw new ArgumentNullException(nameof(commonTaskFactory));
            _animationFactory = animationFactory ?? throw new ArgumentNullException(nameof(animationFactory));
        }

        public void Setup([NotNull] IRandomGenerator randomGenerator, [NotNull] IUIEndLevelPopupWindow window,
            Vector3 position, int count, IList<UISpineAnimated> animationCoinsPool = null)
        {
            _randomGenerator = randomGenerator ?? throw new ArgumentNullException(nameof(randomGenerator));
            _coinsAnimations = animationCoinsPool;

            _window = window ?? throw new ArgumentNullException(nameof(window));
            _position = position;
            _count = count;

            SetupComplete();
        }

        protected override void DoExecute()
        {
            if (!CheckIsSetupCompletedOrFail())
            {
                return;
            }

            // The arc ends 1.1 units above the wallet, which leaves the final drop in
            // OnFlyCoinPrepareComplete. Without a wallet the point falls back to the origin.
            var walletPosition = _window.animationComponents?.walletFrontAnimation?.transform.position + Vector3.up * 1.1f ?? Vector3.zero;
            var sequence = DOTween.Sequence();
            var startPosition = _position;
            var endPosition = walletPosition;
            // Arc geometry, e.g. for start (0,0,0) and end (4,-2,0): dist 2, heightOverPoints 2,
            // radius (3 - 1) * 1 = 2. That gives center (2,2,0), leftCpw (0,2,0), rightCpw (3,2,0)
            // and length 2.83 + 4.47 = 7.30.
            var center = startPosition + (endPosition - startPosition) * 0.5f;
            var dist = -endPosition.y;
            var heightOverPoints = startPosition.y - endPosition.y;
            var radius = (3f - heightOverPoints / dist) * (dist / 2f);
            center.y = startPosition.y + radius;
            var leftCpw = center + Vector3.left * (center.x - startPosition.x);
            var rightCpw = center + Vector3.right * ((endPosition.x - center.x) * 0.5f);
            var length = Vector3.Distance(startPosition, center) + Vector3.Distance(center, endPosition);

            // When the pool yields no coin, a copy of the window's coin template is made under the
            // template's parent. If neither exists, only an error is logged.
            var animation = _coinsAnimations.Pop();
            if (animation == null)
            {
                if (_window.animationComponents?.coinAnimation is UISpineAnimated coinAnimation)
                {
                    animation = _objectManager.Instantiate<UISpineAnimated>(coinAnimation);
                    animation.transform.SetParent(coinAnimation.transform.parent);
                }
            }

            if (animation != null)
            {
                // The start and end points keep their handles on themselves. The end's left handle
                // is raised by three quarters of the centre's height above the end, giving (4,1,0)
                // in the example above.
                var curveItemList = new List<BezierPoint>
                {
                    new BezierPoint()
                    {
                        handleStyle = HandleType.Broken,
                        position = startPosition,
                        rightControl = startPosition,
                        leftControl = startPosition
                    },
                    new BezierPoint()
                    {
                        handleStyle = HandleType.Broken,
                        position = center,
                        rightControl = rightCpw,
                        leftControl = leftCpw
                    },
                    new BezierPoint()
                    {
                        handleStyle = HandleType.Broken,
                        position = endPosition,
                        rightControl = endPosition,
                        leftControl = endPosition + Vector3.up * (center.y - endPosition.y) * 0.75f
                    }
                };

                var bc = new BezierCurve(curveItemList) {sampling = 25};
                _currentAnimation = animation;
                var transform = animation.transform;
                // Sibling index 1 fixes the coin's place in its parent's draw order. Scale starts
                // at zero, so the coin grows in while flying.
                transform.SetSiblingIndex(1);
                transform.localScale = Vector3.zero;
                transform.position = startPosition;

                animation.SetActive(true);
                animation.Play("CoinFly", true, 1, true, _randomGenerator.Next(0, 100) / 100f);
                // Durations follow the arc length: 7.30 in the example gives a 0.73 s path and a
                // 0.24 s scale-up running alongside it.
                sequence.Append(transform.DoPath(bc, length / 10f, true).SetEase(Ease.Linear));
                sequence.Join(transform.DOScale(Vector3.one, length / 30f));

                // The fly tween runs as a child task, and only its completion callback carries the
                // animation on.
                ExecuteChildTask(_animationFactory.CreateTweenAnimation(sequence), OnFlyCoinPrepareComplete);
            }
            else
            {
                ULog.Error("Coin animation not found!");
            }
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _objectManager = null;
            _window = null;
            _position = default;
            _count = 0;
            _currentAnimation = null;
            _coinsAnimations = null;

            _commonTaskFactory = null;
            _animationFactory = null;
            _randomGenerator = null;
        }

        private void OnFlyCoinPrepareComplete(ITaskResult<ITask<object>, object> taskResult)
        {
            // Does nothing once the animation is no longer in its working phase.
            if (!isWorkingPhase) return;

            var animationTransform = _currentAnimation.transform;
            // Unlike the arc in DoExecute, this target has no 1.1 offset, so the coin drops the
            // last 1.1 units into the wallet over 0.4 s.
            var destinationPosition = _window.animationComponents?.walletFrontAnimation?.transform.position ?? Vector3.zero;
            var tween = animationTransform.DOMove(destinationPosition, 0.4f);
            var animation = _animationFactory.CreateTweenAnimation(tween);
            animation.AddOnCompleteCallback(OnFlyCoinComplete);

            var animation2 = _animationFactory.CreateEndLevelPopupWindowWalletAnimation(_window, _count);

            var parallels = _commonTaskFactory.CreateParallels();
            parallels.Add(animation2);
            parallels.Add(animation);
            // The animation completes once both the drop and the wallet animation have finished.
            ExecuteChildTaskAndComplete(parallels);
        }

        /// <summary>
        /// With no pool, the coin is only stopped and hidden, not kept for reuse.
        /// </summary>
        private void OnFlyCoinComplete(IResult animationResult)
        {
            _currentAnimation.Stop();
            _currentAnimation.SetActive(false);
            _coinsAnimations?.Add(_currentAnimation);
            _currentAnimation = null;
        }
    }
}
