/*
 * Flies an accumulative-bonus element and a looping effect view together from a charge source
 * point, up to a computed zenith and down onto the cell of the element it replaces. Setup must run
 * first: it works out the zenith and the ascent and descent times, gives their sum to the caller
 * and marks setup complete. DoExecute moves the element into the UI animation container, spawns
 * the effect and runs one tween that carries both objects. When the tween ends, both objects move
 * into the field's animation container and an Appear animation finishes the task. OnComplete then
 * restores the element's saved parent and sorting layer and releases the effect.
 */
using System;
using DG.Tweening;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Tween;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UnityEngine;
using ITask = Zalrelor.UnityCoreLib.Task.ITask<object>;
using SortingLayer = Zalrelor.Sherlock.Game.Component.Manager.SortingLayer;
using AnimationId = Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation.AnimationId;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation.AccumulativeBonus
{
    public class AccumulativeBonusActivationChargeAnimation : Zalrelor.Sherlock.Game.View.Animation.Animation
    {
        /// <summary>
        /// The ascent always takes this fixed time, while the descent time grows with distance at
        /// 0.065 s for each CELL_SIZE travelled, so a distance of 4 cells gives 0.26 s.
        /// </summary>
        private const float ASCENT_TIME_SECONDS = 0.65f;
        private const float DESCENT_TIME_PER_CELL_SECONDS = 0.065f;
        /// <summary>
        /// Both modifiers multiply the horizontal distance from the charge source to the field
        /// centre: with a distance of 5, the circle radius is 10 and its centre shifts by -2.
        /// </summary>
        private const float ZENITH_CIRCLE_RADIUS_MODIFIER = 2f;
        private const float ZENITH_CIRCLE_X_DELTA_MODIFIER = -0.4f;

        /// <summary>
        /// Both travelling objects start at scale 1.25, grow to 2.2 at the zenith and shrink back
        /// to 1 on landing.
        /// </summary>
        private const float INITIAL_SCALE = 1.25f;
        private const float ZENITH_SCALE = 2.2f;

        /// <summary>
        /// The ToString value of this member, "Fly", is the clip name passed to Play on the effect
        /// view.
        /// </summary>
        private enum ChargeAnimation
        {
            Fly
        }

        private IObjectManager _objectManager;
        private IGameplayAnimationFactory _animationFactory;
        private IGameplayViewFactory _gameplayViewFactory;
        private IGameplaySoundFactory _gameplaySoundFactory;

        /// <summary>
        /// The objects fly inside the UI container; the base container is the field's animation
        /// container, which receives them after landing.
        /// </summary>
        private IGameObject _uiAnimationContainer;
        private IGameObject _baseAnimationContainer;
        private IGameObject _bonusElementView;

        /// <summary>
        /// These world positions are fixed by Setup and read by CreateTravelSequence and
        /// OnComplete.
        /// </summary>
        private Vector3 _chargeSourcePosition;
        private Vector3 _chargeZenithPosition;
        private Vector3 _chargeTargetPosition;

        private float _ascentTimeSeconds;
        private float _descentTimeSeconds;

        /// <summary>
        /// These hold the parent and sorting layer the bonus element had before DoExecute moved it,
        /// so that OnComplete can restore them.
        /// </summary>
        private IGameObject _bonusElementContainer;
        /// <summary>
        /// The effect view comes from the factory and is released and set to null in OnComplete, so
        /// it goes back only once.
        /// </summary>
        private IGameObject<IGameplayAnimatedView> _effect;
        private SortingLayer _bonusElementSortingLayer;


        /// <inheritdoc />
        public AccumulativeBonusActivationChargeAnimation(
            [NotNull] IGameplayViewFactory gameplayViewFactory,
            [NotNull] IObjectManager objectManager,
            [NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] IGameplaySoundFactory gameplaySoundFactory)
        {
            if (gameplayViewFactory == null) throw new ArgumentNullException(nameof(gameplayViewFactory));
            if (objectManager == null) throw new ArgumentNullException(nameof(objectManager));
            if (animationFactory == null) throw new ArgumentNullException(nameof(animationFactory));
            if (gameplaySoundFactory == null) throw new ArgumentNullException(nameof(gameplaySoundFactory));

            _gameplayViewFactory = gameplayViewFactory;
            _animationFactory = animationFactory;
            _gameplaySoundFactory = gameplaySoundFactory;
            _objectManager = objectManager;
        }

        /// <summary>
        /// Call this before execution. replaceDurationSeconds gives the caller the full flight
        /// time, ascent plus descent, so it can time the swap of the old element. The old element's
        /// view supplies only the landing position.
        /// </summary>
        public void Setup([NotNull] IFieldView fieldView, [NotNull] IGameObject uiAnimationContainer,
            [NotNull] IGameObject bonusElementView, [NotNull] IGameObject oldElementView,
            Vector3 chargeSourcePosition, out float replaceDurationSeconds)
        {
            if (fieldView == null) throw new ArgumentNullException(nameof(fieldView));
            if (uiAnimationContainer == null) throw new ArgumentNullException(nameof(uiAnimationContainer));
            if (bonusElementView == null) throw new ArgumentNullException(nameof(bonusElementView));
            if (oldElementView == null) throw new ArgumentNullException(nameof(oldElementView));

            _uiAnimationContainer = uiAnimationContainer;
            _baseAnimationContainer = fieldView.animationContainer;
            _bonusElementView = bonusElementView;

            var sourcePosition = chargeSourcePosition;
            var targetPosition = oldElementView.position;

            // This is the field centre in view space; its x sets how wide the flight arc is.
            var viewCenterPosition = fieldView.FieldPointToView(Position.zero);

            var targetContainerOffset = viewCenterPosition - sourcePosition;

            var chargeCircleCenterXDelta = targetContainerOffset.x * ZENITH_CIRCLE_X_DELTA_MODIFIER;
            var chargeCircleRadius = targetContainerOffset.x * ZENITH_CIRCLE_RADIUS_MODIFIER;

            // The circle centre sits at the source's height, left of the field centre by the
            // radius plus the delta. Example: field centre x 0 and source (-5, 3) give offset x 5,
            // radius 10, delta -2 and centre (-12, 3). If the source and the centre share the same
            // x, radius and delta are 0 and the zenith is simply (centre x, source y).
            var chargeCircleCenter = new Vector3(viewCenterPosition.x - chargeCircleRadius + chargeCircleCenterXDelta,
                sourcePosition.y);

            var chargeCircleOffset = targetPosition - chargeCircleCenter;

            // This is the direction from the circle centre to the target; the zenith is the point
            // at that angle on the circle. Continuing the example with target (0, 0): offset (12,
            // -3), angle about -0.245 rad, arc offset about (9.70, -2.43), zenith about (-2.30,
            // 0.57).
            var chargeCircleOffsetAngle = Mathf.Atan2(chargeCircleOffset.y, chargeCircleOffset.x);

            var chargeArcOffset = new Vector3(chargeCircleRadius * Mathf.Cos(chargeCircleOffsetAngle),
                chargeCircleRadius * Mathf.Sin(chargeCircleOffsetAngle));

            var chargeZenithPosition = chargeCircleCenter + chargeArcOffset;

            var ascentTime = ASCENT_TIME_SECONDS;
            // In that example the descent distance is about 2.37; it is turned into cells before
            // being multiplied by the per-cell time.
            var descentTime = (targetPosition - chargeZenithPosition).magnitude /
                              GameplayViewSettings.CELL_SIZE * DESCENT_TIME_PER_CELL_SECONDS;

            _chargeSourcePosition = chargeSourcePosition;
            _chargeZenithPosition = chargeZenithPosition;
            _chargeTargetPosition = targetPosition;

            _ascentTimeSeconds = ascentTime;
            _descentTimeSeconds = descentTime;

            replaceDurationSeconds = ascentTime + descentTime;

            // DoExecute does nothing until this marks setup as done.
            SetupComplete();
        }

        /// <inheritdoc />
        protected override void DoExecute()
        {
            if (!CheckIsSetupCompletedOrFail()) return;

            // The element's parent and sorting layer are saved before they change so that
            // OnComplete can put them back.
            _bonusElementContainer = _bonusElementView.GetParent();
            _bonusElementSortingLayer = _objectManager.GetSortingLayer(_bonusElementView);

            _bonusElementView.layer = (int)Layer.ForegroundWhite;
            _objectManager.SetParent(_bonusElementView, _uiAnimationContainer);
            // The element is drawn in the UI animations group and the effect one order below it,
            // so the effect renders behind the element during flight.
            _objectManager.SetSortingGroup(_bonusElementView, "UI - Elements - Animations",
                (int)GameplayOrder.UI.Elements.Animations.Animation);

            _effect = _gameplayViewFactory.GetAnimationView<IGameplayAnimatedView>(
                Asset.GameplayAnimation(AnimationId.AccumulativeBonus), _uiAnimationContainer, Vector3.zero);
            _objectManager.SetSortingGroup(_effect, "UI - Elements - Animations",
                (int)GameplayOrder.UI.Elements.Animations.Animation - 1);
            _effect.component.Play(ChargeAnimation.Fly.ToString(), true);

            var transform = _effect.GetGameObject().transform;
            var bonusElementTransform = _bonusElementView.GetGameObject().transform;

            var sequence = CreateSequence();
            // Both travel sequences are inserted at time 0, so the effect and the element move in
            // lockstep along the same path. Each call also snaps its transform to the source
            // position and initial scale at once.
            sequence.Insert(0, CreateTravelSequence(transform));
            sequence.Insert(0, CreateTravelSequence(bonusElementTransform));

            // Once the combined tween ends, OnChargeTravelComplete continues the chain.
            ExecuteChildTask(_animationFactory.CreateTweenAnimation(sequence),
                OnChargeTravelComplete);
        }

        /// <inheritdoc />
        protected override void OnComplete()
        {
            // This undoes what DoExecute changed: the element is set on the target position, the
            // Playworld layer, its saved parent and its saved sorting layer.
            _bonusElementView.position = _chargeTargetPosition;

            var bonusElementView = _bonusElementView;

            if (bonusElementView.layer != (int)Layer.Playworld)
                bonusElementView.layer = (int)Layer.Playworld;

            _objectManager.SetParent(bonusElementView, _bonusElementContainer);
            _objectManager.SetSortingLayer(bonusElementView, _bonusElementSortingLayer);

            // The null check and reset stop the effect from being released twice.
            if (_effect != null)
            {
                _gameplayViewFactory.ReleaseAnimationView(_effect);
                _effect = null;
            }
        }

        /// <inheritdoc />
        protected override void DoInterrupt()
        {
        }

        /// <inheritdoc />
        protected override void DoManagedDispose()
        {
            _objectManager = null;
            _animationFactory = null;
            _gameplayViewFactory = null;
            _gameplaySoundFactory = null;

            _uiAnimationContainer = null;
            _baseAnimationContainer = null;
            _bonusElementView = null;

            _bonusElementContainer = null;
            _effect = null;
        }

        /// <summary>
        /// Builds one object's flight: an ascent to the zenith eased InQuad, then an appended
        /// descent to the target eased InCubic. Within each phase, scale and move run side by side
        /// for that phase's duration.
        /// </summary>
        private Sequence CreateTravelSequence(Transform transform)
        {
            // Setting scale and position when the sequence is built places the object at the start
            // before the tween plays.
            transform.localScale = new Vector3(INITIAL_SCALE, INITIAL_SCALE, INITIAL_SCALE);
            transform.position = _chargeSourcePosition;

            var ascentSequence = CreateSequence();
            ascentSequence.InsertScale(transform, 0f, ZENITH_SCALE, _ascentTimeSeconds);
            ascentSequence.InsertMove(transform, 0f, _chargeZenithPosition, _ascentTimeSeconds);
            ascentSequence.SetEase(Ease.InQuad);

            var descentSequence = CreateSequence();
            descentSequence.InsertScale(transform, 0f, 1f, _descentTimeSeconds);
            descentSequence.InsertMove(transform, 0f, _chargeTargetPosition, _descentTimeSeconds);
            descentSequence.SetEase(Ease.InCubic);

            var travelSequence = CreateSequence();

            travelSequence.Append(ascentSequence);
            travelSequence.Append(descentSequence);

            return travelSequence;
        }

        /// <summary>
        /// Runs after the flight tween. The guard skips the hand-over once the animation is no
        /// longer in its working phase.
        /// </summary>
        private void OnChargeTravelComplete(ITaskResult<ITask, object> res)
        {
            if (!isWorkingPhase) return;

            // The landed objects join the field's animation container on the Playworld layer,
            // again with the effect one sorting order below the element.
            _bonusElementView.layer = (int)Layer.Playworld;

            _objectManager.SetParent(_bonusElementView, _baseAnimationContainer);
            _objectManager.SetSortingGroup(_bonusElementView, "Gameplay - Animations",
                (int)GameplayOrder.Gameplay.Animations.HighElement);

            _effect.layer = (int)Layer.Playworld;

            _objectManager.SetParent(_effect, _baseAnimationContainer);
            _objectManager.SetSortingGroup(_effect, "Gameplay - Animations",
                (int)GameplayOrder.Gameplay.Animations.HighElement - 1);

            // The Appear clip plays on the effect, and when it ends this animation completes too.
            var appearAnimation =
                new GameplayAnimatedViewAnimation(_effect, _effect.component, _objectManager, _gameplaySoundFactory,
                    _gameplayViewFactory, AnimationId.Appear);
            ExecuteChildTaskAndComplete(appearAnimation);
        }

        private Sequence CreateSequence() => DOTween.Sequence();
    }
}
