/*
 * A DOTween plugin that moves a CurvePointTransform value along an IBezierCurve. The curve serves
 * as start, change and end value. On every update the plugin eases elapsed time into a progress
 * value and passes the curve's point and 2D rotation at that progress to the setter.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;
using Zalrelor.Sherlock.Game.Component.BezierCurves;

namespace Zalrelor.Sherlock.Game.Component.Tween
{
	public class BezierCurvePlugin : ABSTweenPlugin<CurvePointTransform, IBezierCurve, NoOptions>
	{
		private static BezierCurvePlugin _instance;

		public static ABSTweenPlugin<CurvePointTransform, IBezierCurve, NoOptions> Get()
		{
			// Created on the first call and reused for every later tween.
			return _instance ?? (_instance = new BezierCurvePlugin());
		}

		public override void Reset(TweenerCore<CurvePointTransform, IBezierCurve, NoOptions> t)
		{
			// The tween owns the curve: resetting the tween calls Destroy on it.
			t.endValue.Destroy();
		}

		public override void SetFrom(TweenerCore<CurvePointTransform, IBezierCurve, NoOptions> t,
			bool isRelative)
		{ }

		public override IBezierCurve ConvertToStartValue(TweenerCore<CurvePointTransform, IBezierCurve, NoOptions> t,
			CurvePointTransform value)
		{
			return t.endValue;
		}

		public override void SetRelativeEndValue(TweenerCore<CurvePointTransform, IBezierCurve, NoOptions> t)
		{ }

		public override void SetChangeValue(TweenerCore<CurvePointTransform, IBezierCurve, NoOptions> t)
		{
			t.changeValue = t.endValue;
		}

		public override float GetSpeedBasedDuration(
			NoOptions options,
			float unitsXSecond, IBezierCurve changeValue)
		{
			// Used by speed-based tweens: an approximate length of 10 at 5 units per second gives
			// 2 seconds.
			return changeValue.GetApproximateLength() / unitsXSecond;
		}

		public override void EvaluateAndApply(
			NoOptions options, 
			DG.Tweening.Tween t,
			bool isRelative, 
			DOGetter<CurvePointTransform> getter, 
			DOSetter<CurvePointTransform> setter,
			float elapsed, 
			IBezierCurve startValue, 
			IBezierCurve changeValue, 
			float duration, 
			bool usingInversePosition,
			UpdateNotice updateNotice)
		{
			// With a linear ease, elapsed 0.5 of duration 2 gives progress 0.25, which is the
			// value passed to GetPointAndRotation2D.
			var progress = DG.Tweening.Core.Easing.EaseManager.Evaluate(t, elapsed, duration,
				t.easeOvershootOrAmplitude, t.easePeriod);
			setter(changeValue.GetPointAndRotation2D(progress));
		}
	}
}
