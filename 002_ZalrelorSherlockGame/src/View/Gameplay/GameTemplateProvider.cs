using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.BezierCurves;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.Sherlock.Game.View.Animation;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Gameplay
{
    /// <summary>
    /// Curve and easing templates of the game screen, set up in the scene. Curves are handed out as
    /// copies, so callers may scale and move them.
    /// </summary>
    public class GameTemplateProvider : EntityBehaviour, IGameTemplateProvider
    {
        [SerializeField]
        private BezierCurve3D[] _blockCurves;

        [SerializeField]
        private BezierCurve3D[] _radialCurves;

        /// <summary>
        /// Casket flight curves; the one whose start-to-end direction is nearest to the asked
        /// angle is used.
        /// </summary>
        [SerializeField]
        private BezierCurve3D[] _casketCurves;

        [SerializeField]
        private EasingComponent _bonusMoveEasing;

        [SerializeField]
        private EasingComponent _casketMoveEasing;

        /// <summary>
        /// Adds a copy of the template curve with the given index; nothing is added for a missing
        /// one.
        /// </summary>
        public void GetCurve(CurveTemplateType type, int index, List<IBezierCurve> list)
        {
            if (list == null)
                throw new ArgumentNullException(nameof(list));

            var curves = type == CurveTemplateType.Block ? _blockCurves
                : type == CurveTemplateType.Radial ? _radialCurves
                : null;

            if (curves != null && index >= 0 && index < curves.Length && curves[index] != null)
                list.Add(new BezierCurve(curves[index]));
        }

        public IBezierCurve GetCasketCurve(float angleDegrees)
        {
            BezierCurve result = null;
            var bestDelta = float.MaxValue;
            var curves = _casketCurves;

            if (curves != null)
            {
                for (int i = 0, n = curves.Length; i < n; i++)
                {
                    if (curves[i] == null)
                        continue;

                    var curve = new BezierCurve(curves[i]);
                    var curveAngle = GeometryUtil.GetAngleXY(curve.startPosition, curve.endPosition);
                    var delta = Math.Abs(Mathf.DeltaAngle(curveAngle, angleDegrees));

                    if (delta < bestDelta)
                    {
                        bestDelta = delta;
                        result = curve;
                    }
                }
            }

            return result;
        }

        public IEasingComponent GetBonusMoveEasing() => _bonusMoveEasing;

        public IEasingComponent GetCasketMoveEasing() => _casketMoveEasing;

        public override string ToString() => DefaultToString(nameof(GameTemplateProvider));
    }
}
