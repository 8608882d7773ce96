/*
 * Shows a looping move hint on the field. When there is a target tile, it either runs a
 * super-combo swap hint from the animation factory or builds a DOTween sequence. That sequence
 * nudges the source toward the target, pulses the target and wobbles any tiles the swap would
 * match, then repeats forever with an idle gap. When there is no target, a double-tap effect and a
 * glow effect play at the source. Every started effect is tracked so DoInterrupt can stop and
 * cache it, and OnComplete rewinds the tween and hands cached views back to the view factory.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Tween;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using UnityEngine;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation.Hint
{
    public class SwapHintAnimation : global::Zalrelor.Sherlock.Game.View.Animation.Animation
    {
        /// <summary>
        /// Length of one hint cycle. CreateSwapHintTweenAnimation splits it into 1.0 s of motion
        /// and a 0.5 s idle.
        /// </summary>
        private const float SWAP_HINT_PERIOD_SECONDS = 1.50f;

        /// <summary>
        /// The endless master sequence. It is kept so OnComplete can rewind every tweened transform
        /// to its starting pose.
        /// </summary>
        private Sequence _tween;
        private IGameObject _source;
        private IFieldView _fieldView;

        private IObjectManager _objectManager;
        private IGameplayAnimationFactory _animationFactory;
        private IGameplayViewFactory _gameplayViewFactory;
        /// <summary>
        /// A null target means a single-tile hint, shown with a double tap and a glow instead of a
        /// swap.
        /// </summary>
        [CanBeNull]
        private IGameObject _target;
        /// <summary>
        /// Tiles that would match after the swap. Null or empty selects the plain swap branch and
        /// also permits the super-combo path.
        /// </summary>
        [CanBeNull]
        private IGameObject[] _matched;

        private Position _sourcePosition;
        private Position _targetPosition;

        private ElementType _targetElementType;
        /// <summary>
        /// Effect views stopped by DoInterrupt wait here, either to be reused by GetEffect or to be
        /// released in OnComplete.
        /// </summary>
        private IList<IGameObject<IGameplayAnimatedView>> _effectsCache;
        /// <summary>
        /// Every effect currently playing, so that an interrupt can stop all of them.
        /// </summary>
        private IList<IGameObject<IGameplayAnimatedView>> _currentAnimations;

        /// <summary>
        /// Source is required; target and matched may be null. A matched array containing a null
        /// entry throws ArgumentException naming the index. The two Position values are used only
        /// by the super-combo hint.
        /// </summary>
        public SwapHintAnimation([NotNull] IGameplayViewFactory gameplayViewFactory, [NotNull] IObjectManager objectManager,
            [NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] IFieldView fieldView, [NotNull] IGameObject source,
            [CanBeNull] IGameObject target, [CanBeNull] IGameObject[] matched, ElementType targetElementType,
            Position sourcePosition = default(Position), Position targetPosition = default(Position)
        )
        {
            if (gameplayViewFactory == null)
            {
                throw new ArgumentNullException(nameof(gameplayViewFactory));
            }

            if (objectManager == null)
            {
                throw new ArgumentNullException(nameof(objectManager));
            }

            if (animationFactory == null)
            {
                throw new ArgumentNullException(nameof(animationFactory));
            }

            if (fieldView == null)
            {
                throw new ArgumentNullException(nameof(fieldView));
            }

            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            if (matched != null)
            {
                for (int i = 0, count = matched.Length; i < count; i++)
                {
                    if (matched[i] == null)
                    {
                        throw new ArgumentException("Matched element at " + i + " is null.");
                    }
                }
            }

            _gameplayViewFactory = gameplayViewFactory;
            _animationFactory = animationFactory;

            _objectManager = objectManager;
            _fieldView = fieldView;
            _source = source;
            _target = target;
            _matched = matched;
            _targetElementType = targetElementType;

            _sourcePosition = sourcePosition;
            _targetPosition = targetPosition;
        }

        protected override void DoExecute()
        {
            var target = _target;
            var source = _source;

            // A combo target swapped without matches gets its own super-combo hint; every other
            // swap uses the tween sequence.
            if (target != null)
            {
                if (CheckIfSuperCombo())
                {
                    CreateSuperComboAnimatedViewAnimation(target, source);
                    return;
                }

                CreateSwapHintTweenAnimation(target, source);
            }
            else
            {
                var sourcePosition = source.position;
                PlayDoubleTap(sourcePosition);
                PlayGlow(sourcePosition);
            }
        }

        protected override void OnComplete()
        {
            // Rewinding, delays included, returns every transform moved by the looping sequence to
            // its start, so tiles do not stay shifted, scaled or rotated.
            _tween.Rewind(true);

            var effectsCache = _effectsCache;
            if (effectsCache != null)
            {
                // The field is cleared before the release, so views that have gone back to the
                // factory cannot be handed out again by GetEffect.
                _effectsCache = null;
                for (int i = 0, count = effectsCache.Count; i < count; i++)
                {
                    _gameplayViewFactory.ReleaseAnimationView(effectsCache[i]);
                }
            }

            base.OnComplete();
        }

        protected override void DoInterrupt()
        {
            if (_currentAnimations != null)
            {
                var currentAnimations = _currentAnimations;
                for (int i = 0, count = currentAnimations.Count; i < count; i++)
                {
                    ClearEffect(currentAnimations[i]);
                }

                // Clearing the list stops a later interrupt from adding the same views to the
                // cache a second time.
                currentAnimations.Clear();
            }
        }

        protected override void DoManagedDispose()
        {
            _tween = null;
            _source = null;
            _target = null;
            _matched = null;
            _fieldView = null;
            _effectsCache = null;

            _objectManager = null;
            _animationFactory = null;
            _gameplayViewFactory = null;
            _currentAnimations = null;

            _sourcePosition = default(Position);
            _targetPosition = default(Position);
        }

        private void CreateSwapHintTweenAnimation(IGameObject target, IGameObject source)
        {
            // With a 1.5 s period: animationPeriod is 0.5, movePeriod is about 0.167,
            // scaleUpPeriod and scaleDownPeriod are about 0.333, and idlePeriod is 1.5 - 1.0 =
            // 0.5.
            const float period = SWAP_HINT_PERIOD_SECONDS;
            const float animationPeriod = period / 3f;
            const float movePeriod = animationPeriod / 3f;
            const float scaleUpPeriod = 2 * movePeriod;
            const float scaleDownPeriod = movePeriod * 2;
            const float movePeriodTo = movePeriod;
            const float idlePeriod = period - animationPeriod * 2;

            var sourcePosition = source.position;
            var sourceTransform = source.GetGameObject().transform;
            var targetPosition = target.position;
            var targetTransform = target.GetGameObject().transform;

            // Unit direction from source to target. The source only leans along it by a small
            // fraction and never reaches the target.
            var moveDir = (target.position - sourcePosition).normalized;
            // The source glow's transform is moved together with the source by InsertMove, so the
            // glow follows the tile.
            var sourceGlow = PlayGlow(sourceTransform.position);

            const float moveDistance = 0.1747f;
            const float moveToDistance = 0.1498f;
            const float swapToScale = 1.07f;
            const float matchScale = 1.06f;
            const float scale = 0.97f;

            var tween = CreateSequence();
            var sourceTween = CreateSequence();
            var targetTween = CreateSequence();

            // -1 loops with Restart repeats the whole hint endlessly.
            tween.SetLoops(-1, LoopType.Restart);
            _tween = tween;

            var matched = _matched;
            if (matched != null && matched.Length > 0)
            {
                // Two Yoyo loops play the lean forward and then in reverse, so the source ends
                // where it started: 0.333 + 0.167 = 0.5 s out and 0.5 s back.
                sourceTween.SetLoops(2, LoopType.Yoyo);

                // The source leans 0.1747 toward the target while scaling to 1.07, then settles
                // back to 0.1498.
                var matchMoveTo = sourcePosition + moveDir * moveDistance;
                var matchMoveTo2 = sourcePosition + moveDir * moveToDistance;
                InsertMove(sourceTween, sourceTransform, sourceGlow, 0, matchMoveTo, scaleDownPeriod);
                InsertMove(sourceTween, sourceTransform, sourceGlow, scaleDownPeriod, matchMoveTo2, movePeriodTo);
                InsertScale(sourceTween, sourceTransform, 0, swapToScale, scaleDownPeriod);

                // The target waits one movePeriod and then squeezes to 0.97 twice. The shared ref
                // position makes the steps follow each other, ending at 0.167 + 3 × 0.167 + 0.333
                // = 1.0 s.
                var position = movePeriod;
                targetTween.AppendScale(targetTransform, ref position, scale, movePeriod);
                targetTween.AppendScale(targetTransform, ref position, 1.0f, movePeriod);
                targetTween.AppendScale(targetTransform, ref position, scale, movePeriod);
                targetTween.AppendScale(targetTransform, ref position, 1.0f, scaleUpPeriod);

                // Z offsets in degrees, added to each tile's own starting rotation to produce a
                // small wobble.
                var rotationOffsetStep1 = new Vector3(0, 0, -0.48f);
                var rotationOffsetStep2 = new Vector3(0, 0, 2.6f);

                // Each matched tile gets its own sequence, started at time 0 of the master. It
                // adds a glow, a scale bump to 1.06 and a rotation wobble that returns to the
                // original angle at 1.0 s, in step with the target.
                for (int m = 0, matchedCount = matched.Length; m < matchedCount; m++)
                {
                    var tileSequence = CreateSequence();
                    var matchedTransform = matched[m].GetGameObject().transform;
                    var rotationBase = matchedTransform.rotation.eulerAngles;
                    PlayGlow(matchedTransform.position);

                    position = movePeriod;
                    InsertScale(tileSequence, matchedTransform, position, matchScale, movePeriod);
                    tileSequence.AppendRotation(matchedTransform, ref position, rotationBase + rotationOffsetStep1, movePeriod);
                    tileSequence.AppendRotation(matchedTransform, ref position, rotationBase + rotationOffsetStep2, movePeriod);
                    tileSequence.AppendRotation(matchedTransform, ref position, rotationBase + rotationOffsetStep1, movePeriod);
                    InsertScale(tileSequence, matchedTransform, position, 1.0f, scaleUpPeriod);
                    tileSequence.AppendRotation(matchedTransform, ref position, rotationBase + rotationOffsetStep2, movePeriod);
                    tileSequence.AppendRotation(matchedTransform, ref position, rotationBase, movePeriod);

                    tween.Insert(0, tileSequence);
                }
            }
            else
            {
                // Without matches the target glows as well, and the source leans a shorter 0.1345
                // and then 0.0962 while scaling to 1.06 and then 1.04.
                PlayGlow(targetPosition);

                var position = 0f;
                var matchMoveTo = sourcePosition + moveDir * 0.1345f;
                var matchMoveTo2 = sourcePosition + moveDir * 0.0962f;

                sourceTween.SetLoops(2, LoopType.Yoyo);
                InsertMove(sourceTween, sourceTransform, sourceGlow, position, matchMoveTo, scaleUpPeriod);
                sourceTween.AppendScale(sourceTransform, ref position, matchScale, scaleUpPeriod);
                InsertMove(sourceTween, sourceTransform, sourceGlow, position, matchMoveTo2, movePeriod);
                sourceTween.AppendScale(sourceTransform, ref position, 1.04f, movePeriod);

                // Position restarts at 0 for the target: it scales up over 0–0.167, waits a manual
                // gap of scaleUpPeriod, then scales back over 0.5–0.667.
                position = 0;
                targetTween.AppendScale(targetTransform, ref position, matchScale, movePeriod);
                position += scaleUpPeriod;
                targetTween.AppendScale(targetTransform, ref position, 1.0f, movePeriod);

                var rotationOffsetStep1 = new Vector3(0, 0, -0.48f);
                var rotationOffsetStep2 = new Vector3(0, 0, 2.6f);
                var rotationOffsetStep22 = new Vector3(0, 0, 3.08f);
                var rotationBase = targetTransform.rotation.eulerAngles;
                // The target's rotation chain starts after one movePeriod and ends back on its
                // base angle at 1.0 s. The wider ±3.08 swing sits in the middle of the chain.
                position = movePeriod;

                targetTween.AppendRotation(targetTransform, ref position, rotationBase + rotationOffsetStep1, movePeriod);
                targetTween.AppendRotation(targetTransform, ref position, rotationBase + rotationOffsetStep2, movePeriod);
                targetTween.AppendRotation(targetTransform, ref position, rotationBase - rotationOffsetStep22, movePeriod);
                targetTween.AppendRotation(targetTransform, ref position, rotationBase + rotationOffsetStep22, movePeriod);
                targetTween.AppendRotation(targetTransform, ref position, rotationBase, movePeriod);

            }

            // Both sequences start at time 0 of the master. AppendInterval then places the 0.5 s
            // idle after the 1.0 s of motion, giving the 1.5 s cycle.
            tween.Insert(0, sourceTween);
            tween.Insert(0, targetTween);
            tween.AppendInterval(idlePeriod);

            // The factory wraps the master sequence into a child task; OnComplete later rewinds it
            // through _tween.
            var animation = _animationFactory.CreateTweenAnimation(tween);
            ExecuteChildTask(animation);
        }

        private void CreateSuperComboAnimatedViewAnimation(IGameObject target, IGameObject source)
        {
            var sourcePosition = _sourcePosition;
            var targetPosition = _targetPosition;

            var animation = _animationFactory.CreateSuperComboSwapHint(_fieldView, source, target, sourcePosition, targetPosition);
            // During the super-combo hint the source is drawn above the target, at order 3 against
            // 2, in the gameplay animation group.
            _objectManager.SetSortingGroup(source, "Gameplay - Animations", 3);
            _objectManager.SetSortingGroup(target, "Gameplay - Animations", 2);
            ExecuteChildTask(animation);
        }

        private Sequence CreateSequence()
        {
            return DOTween.Sequence();
        }

        private Transform PlayGlow(Vector3 position)
        {
            return PlayEffect(MoveHintEffect.Glow, position);
        }

        private Transform PlayDoubleTap(Vector3 position)
        {
            return PlayEffect(MoveHintEffect.DoubleTap, position);
        }

        private void AppendScale(Sequence sequence,
            Transform elementTransform, ref float position, float scale, float duration)
        {
            sequence.AppendScale(elementTransform, ref position, scale, duration);
        }

        private void InsertScale(Sequence sequence,
            Transform elementTransform, float position, float scale, float duration)
        {
            sequence.InsertScale(elementTransform, position, scale, duration);
        }

        private void InsertMove(Sequence sequence,
            Transform elementTransform, Transform glowTransform,
            float position, Vector3 endPosition, float duration)
        {
            sequence.InsertMove(elementTransform, position, endPosition, duration);
            sequence.InsertMove(glowTransform, position, endPosition, duration);
        }

        /// <summary>
        /// Resets position, scale and rotation whether the view is new or taken from the cache. It
        /// returns the Unity transform so a glow can be tweened with its tile.
        /// </summary>
        private Transform PlayEffect(MoveHintEffect effect, Vector3 position)
        {
            var go = GetEffect();
            go.position = position;
            go.localScale = Vector3.one;
            go.rotation = Vector3.zero;

            PlayLoop(go, effect);

            return go.GetGameObject().transform;
        }

        private void PlayLoop(IGameObject<IGameplayAnimatedView> animation, MoveHintEffect effect)
        {
            if (_currentAnimations == null)
            {
                _currentAnimations = new List<IGameObject<IGameplayAnimatedView>>();
            }

            _currentAnimations.Add(animation);
            // The effect's enum name selects the clip to play. The view is recorded first so
            // DoInterrupt can stop it.
            animation.component.Play(effect.ToString(), true, 1f, true, -1f);
        }

        /// <summary>
        /// Takes the most recently cached view from the end of the list, so no elements shift;
        /// otherwise it loads a new MoveHint view under the field's animation container. The
        /// sorting order defaults to 1.
        /// </summary>
        private IGameObject<IGameplayAnimatedView> GetEffect(AnimationSortingLayerOrder? sortingOrder = null)
        {
            IGameObject<IGameplayAnimatedView> go = null;

            var effectsCache = _effectsCache;
            if (_effectsCache != null)
            {
                var count = effectsCache.Count;
                if (count > 0)
                {
                    var index = count - 1;
                    go = effectsCache[index];
                    effectsCache.RemoveAt(index);
                }
            }

            if (go == null)
            {
                go = _gameplayViewFactory.GetAnimationView<IGameplayAnimatedView>(Asset.GameplayAnimation(AnimationId.MoveHint), _fieldView.animationContainer, Vector3.zero);
            }
            else
            {
                // Cached views were deactivated by ClearEffect, so they must be switched back on.
                go.component.SetActive(true);
            }

            _objectManager.SetSortingGroup(go, "Gameplay - Animations", sortingOrder.HasValue ? (int) sortingOrder.Value : 1);
            return go;
        }

        /// <summary>
        /// Stops, caches, resets and hides one view. Only DoInterrupt calls it, so views are
        /// recycled only after an interrupt.
        /// </summary>
        private void ClearEffect(IGameObject<IGameplayAnimatedView> go)
        {
            var component = go.component;

            component.Stop();

            if (_effectsCache == null)
            {
                _effectsCache = new List<IGameObject<IGameplayAnimatedView>>();
            }

            _effectsCache.Add(go);

            go.position = Vector3.zero;
            go.localScale = Vector3.one;
            go.rotation = Vector3.zero;

            component.SetActive(false);
        }

        private bool CheckIfSuperCombo()
        {
            // Requires a target, no matched tiles, and a target whose element type is Combo.
            return _target != null
                && (_matched == null || _matched.Length == 0)
                && _targetElementType == ElementType.Combo;
        }


    }
}
