/*
 * Supplies an easing curve for tweens and for direct evaluation. A Bezier curve takes priority,
 * then a Unity AnimationCurve. If neither is set, SetEase leaves the tween's easing as it is, and
 * Evaluate returns time unchanged.
 */
using UnityEngine;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.Iso;
using DG.Tweening;
using System;
using Zalrelor.Sherlock.Game.Component.BezierCurves;

namespace Zalrelor.Sherlock.Game.View.Animation
{
	public class EasingComponent : EntityBehaviour, IEasingComponent
	{
        public BezierCurve3D bezierCurve;

        public AnimationCurve animationCurve = default;

        /// <summary>
        /// Either the Bezier curve's EaseY function or the AnimationCurve is applied to the given
        /// DOTween tween; if neither field is set, the call does nothing.
        /// </summary>
        public void SetEase(Tween value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            if (bezierCurve != null)
            {
                value.SetEase(bezierCurve.EaseY);
            }
            else if (animationCurve != null)
            {
                value.SetEase(animationCurve);
            }
        }

        public float Evaluate(float time)
        {
            if (bezierCurve != null)
            {
                return bezierCurve.EaseY(time, 1, 0, 0);
            }

            if (animationCurve != null)
                return animationCurve.Evaluate(time);

            // With no curve set, the identity is returned, so 0.3 maps to 0.3.
            return time;
        }
    }
}
