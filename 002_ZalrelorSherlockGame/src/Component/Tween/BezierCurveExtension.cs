/*
 * Tweens a Transform along a Bezier curve through DOTween using the shared BezierCurvePlugin; each
 * step writes the curve point's position, and writes its rotation only when isRotation is true.
 */
using Zalrelor.Sherlock.Game.Component.BezierCurves;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace Zalrelor.Sherlock.Game.Component.Tween
{
	public static class BezierCurveExtension
	{
		public static TweenerCore<CurvePointTransform, IBezierCurve, NoOptions> DoPath(this Transform target,
			IBezierCurve path,
			float duration,
			bool isRotation = true)
		{
			return DOTween.To(BezierCurvePlugin.Get(),
				() => new CurvePointTransform(target.position, target.rotation),
				x =>
				{
					target.position = x.position;

					if (isRotation)
					{
						target.rotation = x.rotation;
					}
				},
				path,
				duration).SetTarget(target);
		} 
	}
}
