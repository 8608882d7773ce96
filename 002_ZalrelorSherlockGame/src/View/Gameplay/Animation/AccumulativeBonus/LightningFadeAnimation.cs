/*
 * Fades out an accumulative-bonus lightning: it stops the particle emitter, hides the lightning's
 * head after 0.15 s, and completes once the particles already in flight have lived out their
 * remaining lifetime. Setup must supply the lightning object, its particle system and its
 * behaviour before execution. When the animation completes, the lightning view goes back to the
 * factory, so from then on this class owns its release.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation.AccumulativeBonus
{
    /// <inheritdoc cref="ILightningFadeAnimation" />
    public class LightningFadeAnimation : Zalrelor.Sherlock.Game.View.Animation.Animation, ILightningFadeAnimation
    {
        /// <summary>
        /// This is the delay before the head is hidden, counted from the start of execution.
        /// </summary>
        private const float FADE_HEAD_SECONDS = 0.15f;

        //Dependencies
        private IGameplayViewFactory _gameplayViewFactory;
        private IGameplayAnimationFactory _animationFactory;

        //Values
        private IGameObject _lightning;
        private IAccumulativeBonusLightning _behaviour;
        private ParticleSystem _particleSystem;

        public LightningFadeAnimation([NotNull] IGameplayViewFactory gameplayViewFactory,
            [NotNull] IGameplayAnimationFactory animationFactory)
        {
            if (gameplayViewFactory == null) throw new ArgumentNullException(nameof(gameplayViewFactory));
            if (animationFactory == null) throw new ArgumentNullException(nameof(animationFactory));

            _gameplayViewFactory = gameplayViewFactory;
            _animationFactory = animationFactory;
        }

        /// <inheritdoc />
        public void Setup(IGameObject lightning, ParticleSystem particleSystem,
            IAccumulativeBonusLightning behaviour)
        {
            if (lightning == null) throw new ArgumentNullException(nameof(lightning));
            if (particleSystem == null) throw new ArgumentNullException(nameof(particleSystem));
            if (behaviour == null) throw new ArgumentNullException(nameof(behaviour));

            _lightning = lightning;
            _particleSystem = particleSystem;
            _behaviour = behaviour;
        }

        /// <inheritdoc />
        protected override void OnComplete()
        {
            base.OnComplete();
            // The lightning is released as an element view, which ends its lifetime together with
            // this animation.
            if (_lightning != null)
                _gameplayViewFactory.ReleaseElementView(_lightning);
        }

        /// <inheritdoc />
        protected override void DoExecute()
        {
            var lightning = _particleSystem;

            // The head delay runs alongside the fade delay; its callback is not the one that
            // completes the animation.
            var delay = _animationFactory.CreateDelay(FADE_HEAD_SECONDS);
            ExecuteChildTask(delay, HideHead);

            // StopEmitting, applied to children as well, halts new particles while the existing
            // ones keep playing, so the lifetime read next measures how long the visible trail
            // lasts.
            lightning.Stop(true, ParticleSystemStopBehavior.StopEmitting);

            var lightningLifetime = lightning.RemainingLifetime();
            var fadeAnimationDelay = _animationFactory.CreateDelay(lightningLifetime);

            // The animation completes after that lifetime; a lifetime below 0.15 s ends it before
            // the head delay fires.
            ExecuteChildTaskAndComplete(fadeAnimationDelay);
        }

        private void HideHead(ITaskResult<ITask<object>, object> waitResult)
        {
            // Hiding is skipped once the animation has left its working phase.
            if (!isWorkingPhase) return;

            _behaviour?.HideHead();
        }

        /// <inheritdoc />
        protected override void DoInterrupt()
        {
        }

        /// <inheritdoc />
        protected override void DoManagedDispose()
        {
            _gameplayViewFactory = null;
            _particleSystem = null;
            _lightning = null;
            _animationFactory = null;
            _behaviour = null;
        }
    }
}
