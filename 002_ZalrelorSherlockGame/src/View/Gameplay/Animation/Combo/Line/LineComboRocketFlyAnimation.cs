/*
 * Flies a line-combo rocket from a field cell either past the screen edge or onto a blocking cell,
 * leaving smoke and sparks behind it. Setup must run before execution. DoExecute then moves the
 * rocket with a tween, and each tween update spawns trail effects at fixed distance steps. The
 * rocket and every effect are drawn from one pool of animated views that ClearEffect refills and
 * GetEffect reuses. Running child animations are tracked in a list, and the whole animation
 * succeeds once that list is empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DG.Tweening;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Camera;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using Zalrelor.Sherlock.Support.Enum;
using Zalrelor.Sherlock.Support.Random;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation.Combo.Line
{
    public class LineComboRocketFlyAnimation : EventAnimation
    {
        /// <summary>
        /// Flight speed in world units per second; the tween duration is the distance divided by
        /// this value.
        /// </summary>
        private const float FLY_SPEED    = 24.999998f;
        /// <summary>
        /// Distance travelled between consecutive sparks; smoke uses the shorter SMOKE_STEP, so it
        /// appears more often.
        /// </summary>
        private const float SPARKS_STEP  = 4f;
        private const float SMOKE_STEP   = 1.5f;
        /// <summary>
        /// Margin past the screen edge, so that an unblocked rocket leaves the view completely
        /// before it stops.
        /// </summary>
        private const float ROCKET_SIZE  = 5f;

        private IObjectManager _objectManager;

        private IGameplayAnimationFactory _animationFactory;
        private IGameplayViewFactory _gameplayViewFactory;
        private IGameplaySoundFactory _gameplaySoundFactory;
        private IFieldView _fieldView;
        private IGameCamera _gameCamera;
        
        private IRandomGenerator _randomGenerator;


        private Position _position;
        private Position? _blockPosition;
        private Direction2D _direction;

        /// <summary>
        /// Pool of deactivated effect views; it is created on the first ClearEffect and released to
        /// the view factory in OnComplete.
        /// </summary>
        private IList<IGameObject<IGameplayAnimatedView>> _effectsCache;

        /// <summary>
        /// Smokes requested so far in this flight; it drives the smoke variant and the vertical
        /// flip.
        /// </summary>
        private int _countSmokes;

        /// <summary>
        /// Child animations still running, including the flight tween; the animation succeeds when
        /// this list becomes empty.
        /// </summary>
        private IList<ITask<object>> _currentAnimations;
        /// <summary>
        /// Links each effect animation to its view, so the view returns to the pool when the
        /// animation finishes or is interrupted.
        /// </summary>
        private IDictionary<ITask<object>, IGameObject<IGameplayAnimatedView>> _effectByAnimation;

        private IGameObject<IGameplayAnimatedView> _rocket;

        /// <summary>
        /// Rocket position at the previous tween update, which OnFly uses to count the steps
        /// crossed since then.
        /// </summary>
        private Vector3 _lastFlyPosition;
        private Vector3 _startPosition;
        private Rect    _screenBounds;
        
        private string _sortingLayer; 
        private int?   _sortingOrder;

        public LineComboRocketFlyAnimation(
            [NotNull] IObjectManager objectManager,
            [NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] IGameplayViewFactory gameplayViewFactory,
            [NotNull] IGameplaySoundFactory gameplaySoundFactory,
            [NotNull] IGameCamera gameCamera)
        {
            if (objectManager == null) throw new ArgumentNullException("objectManager");
            if (animationFactory == null) throw new ArgumentNullException("animationFactory");
            if (gameplayViewFactory == null) throw new ArgumentNullException("gameplayViewFactory");
            if (gameplaySoundFactory == null) throw new ArgumentNullException("gameplaySoundFactory");

            _gameCamera = gameCamera ?? throw new ArgumentNullException("gameCamera");

            _objectManager = objectManager;

            _animationFactory = animationFactory;
            _gameplayViewFactory = gameplayViewFactory;
            _gameplaySoundFactory = gameplaySoundFactory;

            // The effect map is created here, while the pool and the running list are created
            // lazily on first use.
            _effectByAnimation = new Dictionary<ITask<object>, IGameObject<IGameplayAnimatedView>>();
        }

        /// <summary>
        /// Настройка анимации.
        /// </summary>
        /// <param name="position">Позиция, откуда вылетает ракета.</param>
        /// <param name="direction">Направление ракеты.</param>
        /// <param name="blockPosition">Позиция блока, на которую нужно вернуть ракету.</param>
        /// <returns>Текущий объект.</returns>
        [NotNull]
        public LineComboRocketFlyAnimation Setup([NotNull] IFieldView fieldView,
                                                 [NotNull] IRandomGenerator randomGenerator,
                                                 Direction2D direction,
                                                 Position position,
                                                 Position? blockPosition,
                                                 string sortingLayer = null,
                                                 int?   sortingOrder = null)
        {
            if (randomGenerator == null) throw new ArgumentNullException("randomGenerator");
            if (fieldView == null) throw new ArgumentNullException("fieldView");

            // Only named directions other than None are accepted, because the target point and the
            // view orientation are derived from the direction.
            if (! Enum.IsDefined(typeof(Direction2D), direction) || direction == Direction2D.None)
                throw new InvalidEnumArgumentException("direction", (int) direction, typeof(Direction2D));
            
            _position = position;
            _direction = direction;
            _fieldView = fieldView;
            _blockPosition = blockPosition;
            _randomGenerator = randomGenerator;
            _sortingLayer = sortingLayer;
            _sortingOrder = sortingOrder;
            
            // DoExecute checks this mark and fails the animation if Setup was never called.
            SetupComplete();

            return this;
        }

        protected override void DoExecute()
        {
            if (CheckIsSetupCompletedOrFail())
            {
                var direction = _direction;
                var fieldView = _fieldView;
                var position  = _position;

                // Создание элемента управления
                var factory = _animationFactory;

                var rocket = GetEffect();
                var startPos = fieldView.FieldPointToView(position);
                rocket.position = startPos;
                _rocket = rocket;

                // Resetting the trail state makes OnFly measure from this flight's start and
                // restarts the smoke pattern.
                _startPosition = startPos;
                _lastFlyPosition = startPos;
                _countSmokes = 0;

                // The bounds are captured once, so moving the camera during the flight does not
                // change where trail effects may appear.
                var screenBounds = _screenBounds = _gameCamera.GetWorldBounds();

                Vector3 direcrionPos;
                // Without a block position, the target lies just past the screen edge in the
                // flight direction. For example, Left gives x equal to the screen xMin minus 5,
                // keeping the start's y and z.
                if (! this._blockPosition.HasValue)
                {
                    if (direction == Direction2D.Left || direction == Direction2D.Right)
                    {
                        direcrionPos = new Vector3(
                            direction == Direction2D.Left
                                ? screenBounds.xMin - ROCKET_SIZE
                                : screenBounds.xMax + ROCKET_SIZE,
                            startPos.y,
                            startPos.z);
                    }
                    else
                    {
                        direcrionPos = new Vector3(
                            startPos.x,
                            direction == Direction2D.Bottom
                                ? screenBounds.yMin - ROCKET_SIZE
                                : screenBounds.yMax + ROCKET_SIZE,
                            startPos.z);
                    }
                }
                else
                {
                    // A blocked rocket stops on the blocking cell instead.
                    direcrionPos = fieldView.FieldPointToView(this._blockPosition.Value);
                }

                // Рассчет времени анимации
                var time = Mathf.Abs((direcrionPos - startPos).magnitude) / FLY_SPEED;

                // The duration computed above keeps the average speed fixed: a 10-unit path lasts
                // about 10 / 25 = 0.4 seconds.
                var flyTransform = rocket.GetGameObject().transform;
                var fly = flyTransform.DOMove(direcrionPos, time);
                fly.SetEase(Ease.InOutSine);
                // OnFly runs on every tween update and spawns the trail effects.
                fly.onUpdate += OnFly;
                rocket.component.Play(LineComboAnimationEffect.Rocket.ToString());

                // The tween is wrapped as a child animation, so the flight is tracked in the
                // running list like the effects; OnFlyComplete handles the rocket view when it
                // ends.
                var flyAnimation = factory.CreateTweenAnimation(fly);
                flyAnimation.AddOnCompleteCallback(OnFlyComplete);
                PlayAnimation(flyAnimation);
            }
        }

        protected override void OnComplete()
        {
            base.OnComplete();

            // Pooled views are handed back to the view factory after base completion. The field is
            // cleared first, so a later call finds nothing left to release.
            var cache = this._effectsCache;

            if (cache != null)
            {
                this._effectsCache = null;
                var factory = this._gameplayViewFactory;

                var count = cache.Count;
                for (var i = 0; i < count; i++)
                    factory.ReleaseAnimationView(cache[i]);
            }
        }

        protected override void DoInterrupt()
        {
            var currentAnimations = this._currentAnimations;
            var count             = currentAnimations.Count;
            var effectsDic        = this._effectByAnimation;

            // Each running child is interrupted, and if it drives an effect view, that view is
            // stopped and returned to the pool.
            for (var i = 0; i < count; i++)
            {
                var item = currentAnimations[i];
                item.Interrupt();

                IGameObject<IGameplayAnimatedView> go;
                if (effectsDic.TryGetValue(item, out go))
                {
                    ClearEffect(go);
                    effectsDic.Remove(item);
                }
            }

            effectsDic.Clear();
            currentAnimations.Clear();
        }

        protected override void DoManagedDispose()
        {
            _rocket = null;
            _gameCamera = null;
            _blockPosition = null;
            _animationFactory = null;
            _objectManager = null;
            _fieldView = null;
            _effectsCache = null;
            _randomGenerator = null;
            _currentAnimations = null;
            _effectByAnimation = null;
            _gameplayViewFactory = null;
            _gameplaySoundFactory = null;
        }

        private void OnFly()
        {
            var position = this._rocket.position;
            var deltaPosition = position - _startPosition;
            // sqrMag and sqrLastFlyMag hold plain distances from the start point.
            var sqrMag = deltaPosition.magnitude;

            var deltaLastFly = this._lastFlyPosition - _startPosition;
            var sqrLastFlyMag = deltaLastFly.magnitude;

            // Trail effects sit at multiples of a step along the path. Comparing how many steps
            // fit into the current and the previous distance shows how many marks were crossed in
            // this update. For example, moving from 2.0 to 3.2 units gives smoke counts of 1 and
            // 2, so one smoke appears at 3.0 units, while the spark counts stay at 0 and 0.
            var count = (int) (sqrMag / SMOKE_STEP);

            var lastCountSmokes = (int) (sqrLastFlyMag / SMOKE_STEP);

            var countSparks = (int) (sqrMag / SPARKS_STEP);
            var lastCountSparks = (int) (sqrLastFlyMag / SPARKS_STEP);

            while (count > lastCountSmokes)
            {
                lastCountSmokes++;
                // Each effect is placed at the start plus the unit direction times the step times
                // the index, so it lands exactly on its mark even if the rocket overshot it. The
                // loop runs only once the distance has reached a step, so the division never has a
                // zero divisor.
                this.PlaySmoke(
                    _startPosition + deltaPosition * SMOKE_STEP * lastCountSmokes / sqrMag);
            }

            while (countSparks > lastCountSparks)
            {
                lastCountSparks++;
                this.PlaySparks(
                    _startPosition + deltaPosition * SPARKS_STEP * lastCountSparks / sqrMag);
            }

            this._lastFlyPosition = position;
        }

        private void OnFlyComplete(ITaskResult<ITask<object>, object> res)
        {
            // The rocket view goes back to the pool, and the field is cleared first so that a
            // second completion does nothing to it.
            if (_rocket != null)
            {
                var rocket = this._rocket;
                this._rocket = null;

                ClearEffect(rocket);
            }

            // A blocked rocket plays the Blocked effect on the blocking cell as a tracked child,
            // so overall success waits for that effect to finish.
            if (this._blockPosition.HasValue)
            {
                var playPosition = _fieldView.FieldPointToView(_blockPosition.Value);

                PlayEffect(LineComboAnimationEffect.Blocked, playPosition, 1, Vector3.zero, AnimationSortingLayerOrder.ExplosionWaveBlock);
            }

            // Listeners receive Ready when the flight ends, which can happen before the trail
            // effects finish.
            this.DispatchEvent("Ready");
        }

        private IGameObject<IGameplayAnimatedView> GetEffect(AnimationSortingLayerOrder? sortingOrder = null)
        {
            IGameObject<IGameplayAnimatedView> effect = null;

            var cache = this._effectsCache;

            // Views are reused last-in first-out from the pool. A new line-combo view is created
            // under the field's animation container only when the pool is empty or absent.
            if (this._effectsCache != null)
            {
                var cacheCount = cache.Count;
                if (cacheCount > 0)
                {
                    var lastIndex = cacheCount - 1;
                    effect = cache[lastIndex];
                    cache.RemoveAt(lastIndex);
                }
            }

            if (effect == null)
            {
                effect = this._gameplayViewFactory
                             .GetAnimationView<IGameplayAnimatedView>(
                                 Asset.GameplayAnimation(Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationId
                                                            .LineComboAnimation), _fieldView.animationContainer, Vector3.zero);
            }
            else
            {
                effect.component.SetActive(true);
            }

            // Orientation follows the flight: vertical flights rotate the view by -90 degrees
            // about z, and Right and Bottom flights mirror it on x. ClearEffect resets both, so a
            // reused view starts unrotated and unmirrored.
            if (_direction == Direction2D.Top || _direction == Direction2D.Bottom)
            {
                effect.rotation = new Vector3(0f, 0f, -90f);
            }
            
            if (_direction == Direction2D.Right || _direction == Direction2D.Bottom)
            {
                effect.localScale = new Vector3(-1f, 1f, 1f);
            }

            // Sort order priority is the per-call argument first, then the order given to Setup,
            // then 1. The layer is Setup's layer or a default name.
            var resultOrder = 1;

            if (_sortingOrder.HasValue)
            {
                resultOrder = _sortingOrder.Value;
            }
            if (sortingOrder.HasValue)
            {
                resultOrder = (int) sortingOrder.Value;
            }

            _objectManager.SetSortingGroup(effect, sortingLayerName:_sortingLayer ?? "Gameplay - Animations", sortingOrder: resultOrder);

            return effect;
        }

        /// <summary>
        /// Stops the view, pools it and resets its transform, so GetEffect can apply the
        /// orientation from scratch; the view is hidden last.
        /// </summary>
        private void ClearEffect(IGameObject<IGameplayAnimatedView> go)
        {
            var view = go.component;
            view.Stop();

            if (this._effectsCache == null)
            {
                this._effectsCache = new List<IGameObject<IGameplayAnimatedView>>();
            }

            this._effectsCache.Add(go);

            go.position = Vector3.zero;
            go.localScale = Vector3.one;
            go.rotation = Vector3.zero;

            view.SetActive(false);
        }

        private void PlaySmoke(Vector3 position)
        {
            // Each call alternates Smoke1 and Smoke2, and the view flips vertically every second
            // pair: counters 0, 1, 2, 3, 4 give scales 1, 1, -1, -1, 1.
            var effect = _countSmokes % 2 == 0
                ? LineComboAnimationEffect.Smoke1
                : LineComboAnimationEffect.Smoke2;
            var scaleY = _countSmokes % 4 > 1 ? -1 : 1;
            // The counter advances even for off-screen positions, so the pattern follows distance
            // rather than visibility.
            _countSmokes++;
            if (_screenBounds.Contains(position))
                this.PlayEffect(effect, position, scaleY, Vector3.zero);
        }

        private void PlaySparks(Vector3 position)
        {
            // Each visible spark gets a random rotation about z from the generator passed to
            // Setup.
            if (_screenBounds.Contains(position))
                this.PlayEffect(LineComboAnimationEffect.Sparks, position, 1,
                                new Vector3(0f, 0f, _randomGenerator.Next(0, 360)));
        }

        private void PlayEffect(LineComboAnimationEffect effect, Vector3 position, float scaleY, Vector3 rotate, AnimationSortingLayerOrder? sortingOrder = null)
        {
            var goEffect = this.GetEffect(sortingOrder);
            goEffect.position = position;
            // Only the y scale is replaced, which keeps the x mirroring applied by GetEffect; the
            // extra rotation is added to the direction rotation.
            goEffect.localScale = new Vector3(
                goEffect.localScale.x,
                scaleY,
                goEffect.localScale.z);
            goEffect.rotation = goEffect.rotation + rotate;

            var view = goEffect.component;

            var animation = new GameplayPlayAnimatedViewAnimation(this._objectManager, this._gameplaySoundFactory, this._gameplayViewFactory,
                                                                  goEffect, view, effect.ToString());
            this.PlayAnimationWith(animation, goEffect);
        }

        private void PlayAnimationWith(IAnimation animation, IGameObject<IGameplayAnimatedView> obj)
        {
            // Dictionary.Add throws if the same animation is added twice. The mapping lets
            // completion and interruption return the view to the pool.
            this._effectByAnimation.Add(animation, obj);
            this.PlayAnimation(animation);
        }

        private void PlayAnimation(IAnimation animation)
        {
            if (this._currentAnimations == null)
            {
                this._currentAnimations = new List<ITask<object>>();
            }

            this._currentAnimations.Add(animation);

            animation.Execute(this.OnAnimationComplete);
        }

        private void OnAnimationComplete(ITaskResult<ITask<object>, object> res)
        {
            // Results that arrive outside the working phase, such as after interruption, are
            // ignored and leave the list and the map untouched.
            if (! this.isWorkingPhase)
            {
                return;
            }

            var task = res.task;
            var list = this._currentAnimations;
            var dic = this._effectByAnimation;

            list.Remove(task);

            // On success, the child's view, if it has one, returns to the pool, and the last child
            // to finish completes this animation. A failed child instead passes its result to
            // CompleteByChild without recycling its view.
            if (res.error == null)
            {
                IGameObject<IGameplayAnimatedView> go;
                if (dic.TryGetValue(task, out go))
                {
                    this.ClearEffect(go);
                    dic.Remove(task);
                }

                if (list.Count == 0)
                {
                    this.Succeed();
                }
            }
            else
            {
                this.CompleteByChild(res);
            }
        }
    }
}
