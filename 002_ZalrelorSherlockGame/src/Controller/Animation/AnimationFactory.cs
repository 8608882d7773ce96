/*
 * Builds IAnimation objects that tween an object's position or alpha between two values with
 * DOTween. Each Create method checks its arguments, builds a two-step sequence that first jumps to
 * the start value in zero time and then tweens to the end value, and hands that sequence to
 * CreateTweenAnimation. That method passes the tween to a base-class overload with the normal
 * update type. The tween manager and container given to the constructor go straight to the base
 * class.
 */
using System;
using DG.Tweening;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Component.Tween;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.Sherlock.Game.View.Animation;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Animation
{
    /// <summary>
    /// Фабрика анимаций.
    /// </summary>
    public class AnimationFactory : BaseAnimationFactory, IAnimationFactory
    {
        /// <param name="tweenManager">Менеджер твинов.</param>
        /// <param name="dependencyInjection">Контейнер агрегации объектов.</param>
        public AnimationFactory([NotNull] ITweenManager tweenManager,
            [NotNull] IDependencyInjection dependencyInjection) :
                base(tweenManager, dependencyInjection) { }

        /// <summary>
        /// Создать анимацию движения.
        /// </summary>
        /// <param name="animatedObject">Анимируемый объект.</param>
        /// <param name="fromPosition">Стартовая позиция.
        /// </param>
        /// <param name="toPosition">Конечная позиция.
        /// </param>
        /// <param name="timeSeconds">Время анимации (сек).</param>
        /// <returns>Анимация движения.</returns>
        public IAnimation CreateMove(IPositionObject animatedObject, Vector3 fromPosition,
            Vector3 toPosition, float timeSeconds)
        {
            if (animatedObject == null)
                throw new ArgumentNullException("animatedObject");
            // Zero is allowed and makes the move instant; only negative durations are rejected.
            if (timeSeconds < 0)
                throw new ArgumentOutOfRangeException("timeSeconds", timeSeconds,
                    "timeSeconds must not be less zhen zero.");
            var sequence = DOTween.Sequence();
            // The zero-length first step snaps the object to fromPosition when the sequence
            // starts, so the move always begins there rather than wherever the object currently
            // is.
            sequence.Append(DOTween.To(() => animatedObject.position,
                p => animatedObject.position = p, fromPosition, 0));
            // The getter is read when this step starts, after the snap, so it interpolates from
            // fromPosition. For example, from (0,0,0) to (2,0,0) over 1 s gives (1,0,0) at 0.5 s
            // with linear easing.
            sequence.Append(DOTween.To(() => animatedObject.position,
                p => animatedObject.position = p, toPosition, timeSeconds));
            return CreateTweenAnimation(sequence);
        }


         /// <summary>
        /// Создать анимацию изменения прозрачности.
        /// </summary>
        /// <param name="animatedObject">Анимируемый объект.</param>
        /// <param name="fromAlpha">Стартовая прозрачность.
        /// </param>
        /// <param name="toAlpha">Конечная  прозрачность.
        /// </param>
        /// <param name="timeSeconds">Время анимации (сек).</param>
        /// <returns>Анимация изменения прозрачности.</returns>
        public IAnimation CreateFade(IAlphaObject animatedObject, float fromAlpha,
            float toAlpha, float timeSeconds)
        {
            if (animatedObject == null)
                throw new ArgumentNullException("animatedObject");
            // Both ends must lie in 0..1, the range of an alpha value; 0 and 1 themselves pass.
            if (fromAlpha < 0 || fromAlpha > 1)
                throw new ArgumentOutOfRangeException("fromAlpha", fromAlpha,
                    "fromAlpha must not be less than zero or greater than one.");
            if (toAlpha < 0 || toAlpha > 1)
                throw new ArgumentOutOfRangeException("toAlpha", toAlpha,
                    "toAlpha must not be less than zero or greater than one.");
            if (timeSeconds < 0)
                throw new ArgumentOutOfRangeException("timeSeconds", timeSeconds,
                    "timeSeconds must not be less than zero.");
            var sequence = DOTween.Sequence();
            // Same pattern as CreateMove: fromAlpha 0, toAlpha 1, timeSeconds 0.5 sets alpha to 0
            // at once, then raises it to 1 over half a second.
            sequence.Append(DOTween.To(() => animatedObject.alpha,
                a => animatedObject.alpha = a, fromAlpha, 0));
            sequence.Append(DOTween.To(() => animatedObject.alpha,
                a => animatedObject.alpha = a, toAlpha, timeSeconds));
            return CreateTweenAnimation(sequence);
        }

        /// <summary>
        /// Создать анимацию через твин DOTween при
        /// динамическом обновлении.
        /// </summary>
        /// <param name="tween">Твин для анимации.</param>
        /// <returns>Анимация.</returns>
        public IAnimation CreateTweenAnimation(Tween tween)
        {
            if (tween == null)
                throw new ArgumentNullException("tween");
            // Callers that do not name an update type get UpdateType.Normal, DOTween's per-frame
            // update.
            return CreateTweenAnimation(tween, UpdateType.Normal);
        }


        /// <summary>
        /// The factory keeps no fields of its own, so this override releases nothing.
        /// </summary>
        protected override void DoManagedDispose()
        {
        }
    }
}
