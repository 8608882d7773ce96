using System.Collections.Generic;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.BezierCurves
{
    /// <summary>
    /// Curve set up in the inspector: key points with absolute handle positions and a sampling
    /// count for length estimates.
    /// </summary>
    public class BezierCurve3D : MonoBehaviour
    {
        [SerializeField] private int _sampling = 25;
        [SerializeField] private List<BezierPoint3D> _keyPoints = new List<BezierPoint3D>();

        /// <summary>
        /// Built from the key points on first use.
        /// </summary>
        private BezierCurve _curve;

        public int Sampling
        {
            get { return _sampling; }
        }

        public List<BezierPoint3D> KeyPoints
        {
            get { return _keyPoints; }
        }

        /// <summary>
        /// DOTween ease by the curve's y, as BezierCurve.Ease computes it.
        /// </summary>
        public float EaseY(float time, float duration, float overshootOrAmplitude, float period)
        {
            if (_curve == null)
                _curve = new BezierCurve(this);

            return _curve.Ease(time, duration, overshootOrAmplitude, period);
        }
    }
}
