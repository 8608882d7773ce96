/*
 * Sends an accumulative-bonus lightning from a field cell to the bonus panel on screen. The
 * constructor finds the panel through the UI controller and throws if that lookup gives null.
 * Setup stores the cell, the UI container and a fade animation. DoExecute spawns the lightning at
 * the cell, checks that it has a particle system and a behaviour, and flies it along a three-point
 * Bezier curve over one second with a custom ease. It also passes the lightning to the fade
 * animation, which releases the object when it completes. If the flight is interrupted, this class
 * releases the lightning itself.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.BezierCurves;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Tween;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.AccumulativeBonus;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation.AccumulativeBonus
{
    public class LightningFlyAnimation : Zalrelor.Sherlock.Game.View.Animation.Animation
    {
        private const float FLY_TIME = 1f;

        //Dependencies
        private IGameplayAnimationFactory _animationFactory;
        private IGameplayViewFactory _gameplayViewFactory;
        private IObjectManager _objectManager;

        //Values
        private IFieldView _fieldView;
        private IGameObject _uiAnimationContainer;
        private IUIAccumulativeBonus _bonusPanel;
        private Position _position;
        private IAnimation _flyAnimation;
        private ILightningFadeAnimation _fadeAnimation;

        //Data
        private IGameObject _lightning;

        public LightningFlyAnimation([NotNull] IUIController uiController,
            [NotNull] IObjectManager objectManager, [NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] IGameplayViewFactory gameplayViewFactory)
        {
            if (objectManager == null) throw new ArgumentNullException(nameof(objectManager));
            if (gameplayViewFactory == null) throw new ArgumentNullException(nameof(gameplayViewFactory));
            if (uiController == null) throw new ArgumentNullException(nameof(uiController));

            // The null-conditional chain covers a missing UI view or location screen; the panel's
            // transform is the flight's end point.
            _bonusPanel = uiController.uiView?.locationScreen?.gameUiView.accumulativeBonusView;

            if (_bonusPanel == null)
                throw new InvalidOperationException("Accumulative bonus panel can not be found.");
            _objectManager = objectManager;
            _animationFactory = animationFactory;
            _gameplayViewFactory = gameplayViewFactory;
        }

        /// <summary>
        /// Setup only stores its inputs; position is the field cell the lightning starts from.
        /// </summary>
        public void Setup([NotNull] IFieldView fieldView, [NotNull] IGameObject uiAnimationContainer,
            [NotNull] ILightningFadeAnimation fadeAnimation, Position position)
        {
            if (fadeAnimation == null) throw new ArgumentNullException(nameof(fadeAnimation));
            if (fieldView == null) throw new ArgumentNullException(nameof(fieldView));
            if (uiAnimationContainer == null) throw new ArgumentNullException(nameof(uiAnimationContainer));

            _position = position;
            _fadeAnimation = fadeAnimation;
            _fieldView = fieldView;
            _uiAnimationContainer = uiAnimationContainer;
        }

        /// <inheritdoc />
        protected override void DoExecute()
        {
            var animationFactory = _animationFactory;
            var fieldView = _fieldView;
            var position = _position;

            // The start point is the view position of the given field cell.
            var endDestination = fieldView.FieldPointToView(position);
            var lightning = CreateLightning(endDestination);
            _lightning = lightning;
            var lightningObject = lightning.GetGameObject();
            // The lightning is deactivated at once, so it stays hidden until both required
            // components are confirmed.
            lightningObject.SetActive(false);

            // Get Particle System (the object was just deactivated, so inactive ones are searched too)
            var lightningParticleSystem = lightningObject.GetComponentInChildren<ParticleSystem>(true);

            // Get Behaviour
            var lightningBehaviour = lightningObject.GetComponent<IAccumulativeBonusLightning>();

            if (lightningParticleSystem != null && lightningBehaviour != null)
            {
                //clear particle system
                lightningParticleSystem.Clear();
                lightningObject.SetActive(true);

                // The middle point is one unit left of and two units above the cell, so the path
                // rises first and then bends toward the panel.
                var from = new Vector3(endDestination.x - 1, endDestination.y + 2);
                var to = ((UnityEngine.Component)_bonusPanel).transform.position;

                // Handles are given as offsets from each point; for a start point at (0, 0), the
                // left handle lands at (0, -0.4) and the right at (0, 0.4).
                var point0 = CreatePoint(endDestination, new Vector3(0f, -0.4f), new Vector3(0f, 0.4f));
                var point1 = CreatePoint(from, new Vector3(0.2f, 0f), new Vector3(-0.5f, -0.1f));
                var point2 = CreatePoint(to, new Vector3(+0.6f, 0.1f), new Vector3(-0.3f, -0.1f));

                var points = new List<BezierPoint> {point0, point1, point2};
                var curve = new BezierCurve(points) {sampling = 25};

                // The path tween runs for FLY_TIME, 1 s, with EaseFunction in place of a built-in
                // ease.
                var tween = lightningObject.transform.DoPath(curve, FLY_TIME, true);
                tween.SetEase(EaseFunction);
                _flyAnimation = animationFactory.CreateTweenAnimation(tween);
                // The fade animation receives the lightning here but is not executed by this
                // class. From this point it owns the lightning's release, which is why nothing in
                // this class releases it on success.
                _fadeAnimation.Setup(lightning, lightningParticleSystem, lightningBehaviour);
                ExecuteChildTask(_flyAnimation, OnFlyComplete);
            }
            else
            {
                // A badly set up lightning object is logged with each missing part, and the
                // animation still succeeds so the calling chain goes on. The fade animation is not
                // set up in this case.
                var error = "Lightning object is configured incorrectly!";
                if (lightningParticleSystem == null) error += "\nParticle system not found.";
                if (lightningBehaviour == null) error += "\nAccumulativeBonusLightning not found.";
                LogUtil.Error(error, nameof(LightningFlyAnimation), nameof(DoExecute));

                Succeed();
            }
        }

        /// <inheritdoc />
        protected override void DoInterrupt()
        {
            // On interruption the lightning is released and the reference cleared, so it cannot be
            // released twice.
            if (_lightning != null)
            {
                _gameplayViewFactory.ReleaseElementView(_lightning);
                _lightning = null;
            }
        }

        /// <inheritdoc />
        protected override void DoManagedDispose()
        {
            _animationFactory = null;
            _objectManager = null;
            _gameplayViewFactory = null;
            _fieldView = null;
            _uiAnimationContainer = null;
            _bonusPanel = null;
            _flyAnimation = null;
            _fadeAnimation = null;
            _lightning = null;
        }

        private IGameObject CreateLightning(Vector3 position)
        {
            var lightning =
                _gameplayViewFactory.GetElementView(
                    Asset.GameplayAnimation(Controller.Gameplay.Component.GameFeature.Animation.AnimationId
                        .AccumulativeBonusLightning), _uiAnimationContainer, position);
            // The lightning is drawn in the UI animations group at the background-border order.
            _objectManager.SetSortingGroup(lightning, "UI - Elements - Animations",
                (int)GameplayOrder.UI.Elements.Animations.BackgroundBorder);
            return lightning;
        }

        /// <summary>
        /// Maps the fly tween's outcome onto this animation: with no error it succeeds, otherwise
        /// it fails with that error. Neither happens once the working phase has ended.
        /// </summary>
        private void OnFlyComplete(ITaskResult<ITask<object>, object> res)
        {
            if (!isWorkingPhase) return;

            if (res.error == null)
                Succeed();
            else
                Fail(res.error, null);
        }

        private BezierPoint CreatePoint(Vector3 pointPosition, Vector3 leftControl, Vector3 rightControl)
        {
            // Broken handles let the left and right controls point in different directions.
            return new BezierPoint
            {
                handleStyle = HandleType.Broken,
                position = pointPosition,
                leftControl = pointPosition + leftControl,
                rightControl = pointPosition + rightControl
            };
        }

        /// <summary>
        /// This custom ease returns progress for DOTween. It is linear up to 10% of the duration,
        /// then holds flat until 40%, then follows an exponential curve to 1. The exponential part
        /// gives about 0.21 at 40%, 0.77 at 70% and exactly 1 at the end.
        /// </summary>
        private float EaseFunction(float time, float duration, float amplitude, float period)
        {
            // https://easings.net/en#easeOutExpo
            var progress = time / duration;

            var isStart = progress <= 0.1;
            var isCenter = !isStart && progress <= 0.4;
            var xcoord = -3;

            // With the 1 s duration and an amplitude of 1, this reaches 0.1 at 10% of the time,
            // and the branch below keeps that value until 40%.
            if (isStart)
                return amplitude / duration * time;

            if (isCenter)
                return amplitude / duration * 0.1F;

            // The curve is normalised to reach 1 at progress 1, where the numerator and the
            // denominator both become e^-2 - 1.
            if (progress < 1F)
                return (Mathf.Exp(xcoord * progress + 1) - 1) / (Mathf.Exp(xcoord + 1) - 1);

            return 1f;
        }
    }
}
