/*
 * Evaluates a path made of cubic Bezier segments, one between each pair of neighbouring key
 * points, using the first point's right handle and the second point's left handle as the inner
 * control points. Static helpers work on a single segment and give its position, direction frame,
 * rotation and sampled length. Instance queries first turn a global time into a segment and a
 * local time through GetCubicSegment, then call those helpers. Global time is a fraction of the
 * whole curve's approximate length, which is estimated by splitting the sampling count across the
 * segments. Editing methods insert, remove, move and scale the shared BezierPoint objects in
 * place, and Destroy drops the list.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.BezierCurves
{
    public class BezierCurve : IBezierCurve
    {
        /// <summary>
        /// Every query reads this list and every editing method changes it in place; it can be null
        /// after Destroy.
        /// </summary>
        private List<BezierPoint> _keyPoints;

        /// <summary>
        /// Segment overload: the start point's right handle and the end point's left handle become
        /// the two inner control points.
        /// </summary>
        public static Vector3 GetPointOnCubicCurve(float time, BezierPoint startPoint, BezierPoint endPoint)
        {
            return
            GetPointOnCubicCurve(time, startPoint.position, endPoint.position, startPoint.rightControl, endPoint.leftControl);
        }

        /// <summary>
        /// Bernstein form of a cubic: (1-t)^3·P0 + 3(1-t)^2·t·P1 + 3(1-t)·t^2·P2 + t^3·P3, with the
        /// two tangent arguments weighted as control positions. Example: t = 0.5 gives the weights
        /// 0.125, 0.375, 0.375 and 0.125. Time 0 returns startPosition and time 1 returns
        /// endPosition.
        /// </summary>
        public static Vector3 GetPointOnCubicCurve(float time, Vector3 startPosition, Vector3 endPosition, Vector3 startTangent, Vector3 endTangent)
        {
            float u = time;
            float it = 1.0f - u;
            var uu = u * u;
            var itit = it * it;
            var ititit = itit * it;
            var uuu = uu * u;

            var startCoeff = ititit * startPosition;
            var startTangentCoeff = 3.0f * itit * u * startTangent;
            var endTangentCoeff = 3.0f * it * uu * endTangent;
            var endCoeff = uuu * endPosition;
            return startCoeff + startTangentCoeff + endTangentCoeff + endCoeff;
        }

        public static Quaternion GetRotationOnCubicCurve(float time, Vector3 up, BezierPoint startPoint,
            BezierPoint endPoint)
        {
            return GetRotationOnCubicCurve(time, up, startPoint.position, endPoint.position, startPoint.rightControl,
                endPoint.leftControl);
        }

        /// <summary>
        /// Forward is the unit tangent and up is the normal, which is the part of the given up
        /// vector that lies perpendicular to the tangent.
        /// </summary>
        public static Quaternion GetRotationOnCubicCurve(float time, Vector3 up, Vector3 startPosition,
            Vector3 endPosition, Vector3 startTangent, Vector3 endTangent)
        {
            var tangentOnCurve = GetTangentOnCubicCurve(time, startPosition, endPosition, startTangent, endTangent);
            var normalOnCurve = GetNormalOnCubicCurve(time, up, startPosition, endPosition, startTangent, endTangent);
            return Quaternion.LookRotation(tangentOnCurve, normalOnCurve);
        }

        public static Vector3 GetTangentOnCubicCurve(float time, BezierPoint startPoint, BezierPoint endPoint)
        {
            return GetTangentOnCubicCurve(time, startPoint.position, endPoint.position, startPoint.rightControl, endPoint.leftControl);
        }

        /// <summary>
        /// Derivative of the cubic with the common factor 3 dropped, which the normalization makes
        /// harmless: the weights are -(1-t)^2, (1-t)(1-3t), t(2-3t) and t^2. At t = 0 the direction
        /// is startTangent - startPosition, and at t = 1 it is endPosition - endTangent.
        /// </summary>
        public static Vector3 GetTangentOnCubicCurve(float time, Vector3 startPosition, Vector3 endPosition, Vector3 startTangent, Vector3 endTangent)
        {
            float u = time;
            float it = 1.0f - u;
            var itit = it * it;
            var uu = u * u;

            var startCoeff = -itit * startPosition;
            var startTangentCoeff = it * (it - 2.0f * u) * startTangent;
            var endTangentCoeff = -u * (u - 2.0f * it) * endTangent;
            var endCoeff = uu * endPosition;
            var result = startCoeff + startTangentCoeff + endTangentCoeff + endCoeff;
            return result.normalized;
        }

        public static Vector3 GetBinormalOnCubicCurve(float time, Vector3 up, BezierPoint startPoint,
            BezierPoint endPoint)
        {
            return GetBinormalOnCubicCurve(time, up, startPoint.position, endPoint.position, startPoint.rightControl, endPoint.leftControl);
        }

        /// <summary>
        /// up × tangent gives a unit vector that is perpendicular both to the direction of travel
        /// and to the given up vector.
        /// </summary>
        public static Vector3 GetBinormalOnCubicCurve(float time, Vector3 up, Vector3 startPosition,
            Vector3 endPosition, Vector3 startTangent, Vector3 endTangent)
        {
            var tangentOnCurve = GetTangentOnCubicCurve(time, startPosition, endPosition, startTangent, endTangent);
            return Vector3.Cross(up, tangentOnCurve).normalized;
        }

        public static Vector3 GetNormalOnCubicCurve(float time, Vector3 up, BezierPoint startPoint, BezierPoint endPoint)
        {
            return GetNormalOnCubicCurve(time, up, startPoint.position, endPoint.position, startPoint.rightControl,
                endPoint.leftControl);
        }

        /// <summary>
        /// tangent × (up × tangent) leaves the component of up that is perpendicular to the
        /// tangent, normalized; the tangent is computed a second time inside the binormal call.
        /// </summary>
        public static Vector3 GetNormalOnCubicCurve(float time, Vector3 up, Vector3 startPosition, Vector3 endPosition,
            Vector3 startTangent, Vector3 endTangent)
        {
            var tangentOnCurve = GetTangentOnCubicCurve(time, startPosition, endPosition, startTangent, endTangent);
            var binormalOnCurve = GetBinormalOnCubicCurve(time, up, startPosition, endPosition, startTangent,
                endTangent);
            return Vector3.Cross(tangentOnCurve, binormalOnCurve).normalized;
        }

        public static float GetApproximateLengthOfCubicCurve(BezierPoint startPoint, BezierPoint endPoint, int sampling)
        {
            return GetApproximateLengthOfCubicCurve(startPoint.position, endPoint.position, startPoint.rightControl, endPoint.leftControl, sampling);
        }

        /// <summary>
        /// Adds the straight chords between sampling + 1 evenly spaced parameter values, so the sum
        /// cannot exceed the true arc length and comes closer to it as sampling grows. Example:
        /// sampling 4 samples t = 0, 0.25, 0.5, 0.75 and 1. When sampling is 0 or negative the loop
        /// does not run and the result is 0.
        /// </summary>
        public static float GetApproximateLengthOfCubicCurve(Vector3 startPosition, Vector3 endPosition, Vector3 startTangent, Vector3 endTangent, int sampling)
        {
            float arclength = 0.0f;
            Vector3 ppos = GetPointOnCubicCurve(0.0f, startPosition, endPosition, startTangent, endTangent);
            for (int i = 0; i < sampling; i++) {
                Vector3 p = GetPointOnCubicCurve((float)(i+1) / sampling, startPosition, endPosition, startTangent, endTangent);
                arclength += Vector3.Distance(ppos, p);
                ppos = p;
            }
            return arclength;
        }

        /// <summary>
        /// Starts with an empty list; segment queries need key points to be added first.
        /// </summary>
        public BezierCurve()
        {
            _keyPoints = new List<BezierPoint>();
        }

        /// <summary>
        /// Keeps the caller's list reference instead of a copy, so changes made through either side
        /// are visible to both; null is accepted here.
        /// </summary>
        public BezierCurve(List<BezierPoint> keyPoints)
        {
            _keyPoints = keyPoints;
        }

        /// <summary>
        /// Copies each non-null source point into a new Broken-style BezierPoint, taking its
        /// position and handle positions, then takes over the source's Sampling. Null entries are
        /// skipped. If fewer than two usable points remain, the constructor throws
        /// ArgumentOutOfRangeException, so a curve built this way always starts with at least one
        /// segment.
        /// </summary>
        public BezierCurve([NotNull] BezierCurve3D curve)
        {
            if (curve == null)
                throw new ArgumentNullException("curve");

            var bezierPoints = curve.KeyPoints;
            var keyPoints = new List<BezierPoint>();
            if (bezierPoints != null)
            {
                var length = bezierPoints.Count;
                for (var i = 0; i < length; i++)
                {
                    var bezierPoint = bezierPoints[i];
                    if (bezierPoint != null)
                    {
                        // handleStyle is assigned before the handles, so the Connected mirroring in
                        // the setters never runs here.
                        var bp = new BezierPoint()
                        {
                            position = bezierPoint.Position,
                            handleStyle = HandleType.Broken,
                            leftControl = bezierPoint.LeftHandlePosition,
                            rightControl = bezierPoint.RightHandlePosition
                        };

                        keyPoints.Add(bp);
                    }
                }
            }

            if (keyPoints.Count < 2)
                throw new ArgumentOutOfRangeException("curve");

            this._sampling = curve.Sampling;
            this._keyPoints = keyPoints;
        }

        /// <summary>
        /// Returns the live list, so callers who edit it change the curve directly.
        /// </summary>
        public List<BezierPoint> keyPoints
        {
            get { return _keyPoints; }
        }

        /// <summary>
        /// With no points, or after Destroy, GetPointPositionAt leaves its NaN-filled default, so
        /// this returns (NaN, NaN, NaN).
        /// </summary>
        public Vector3 startPosition
        {
            get
            {
                GetPointPositionAt(0, out var position);
                return position;
            }
        }

        /// <summary>
        /// Unlike startPosition, this gives the zero vector rather than NaN when there are fewer
        /// than two points, because GetPointPositionAt is only called when the count is above one.
        /// </summary>
        public Vector3 endPosition
        {
            get
            {
                var position = new Vector3();

                var keyPoints = _keyPoints;
                var count = keyPoints?.Count ?? 0;
                if (count > 1)
                    GetPointPositionAt(count - 1, out position);

                return position;
            }
        }

        /// <summary>
        /// Reads through keyPoints without a null check, so it throws after Destroy.
        /// </summary>
        public int keyPointsCount
        {
            get { return keyPoints.Count; }
        }

        /// <summary>
        /// Total chord count for length estimates, shared out across the segments. It defaults to
        /// 25 and is replaced by the source's value in the BezierCurve3D constructor.
        /// </summary>
        private int _sampling = 25;
        public int sampling
        {
            get { return _sampling; }
            set { _sampling = value; }
        }

        /// <summary>
        /// Изменить значения ключевых поинтов на указанное смещение.
        /// </summary>
        public void Delta(Vector3 value, int from = 0)
        {
            // Shifts every point from index from to the end. The handles move with the position
            // because the segment formula treats them as control positions. BezierPoint is a
            // class, so kp changes the stored point. A from at or past the count changes nothing.
            for (int i = keyPoints.Count, j = from; j < i; j++)
            {
                var kp = keyPoints[j];
                kp.position += value;
                kp.leftControl += value;
                kp.rightControl += value;
            }
        }

        /// <summary>
        /// Масштабировать значения ключевых поинтов на указанный коэффициент.
        /// </summary>
        public void Scale(Vector3 value)
        {
            // Scales each axis separately around the origin rather than around the curve. Example:
            // value (2, 1, 1) doubles every x, for positions and handles alike.
            for (int i = keyPoints.Count, j = 0; j < i; j++)
            {
                var kp = keyPoints[j];
                kp.position = Vector3.Scale(kp.position, value);
                kp.leftControl = Vector3.Scale(kp.leftControl, value);
                kp.rightControl = Vector3.Scale(kp.rightControl, value);
            }
        }

        /// <summary>
        /// Изменить значения ключевых поинтов на смещение по Y, пропорциональное X.
        /// </summary>
        public void DeltaYCoeff(float dy)
        {
            var length = keyPoints.Count;
            // With fewer than two points the curve is left unchanged.
            if (length >= 2)
            {
                var start = keyPoints[0].position.x;
                var xDelta = keyPoints[keyPointsCount - 1].position.x - start;
                for (int i = 0; i < length; i++)
                {
                    var kp = keyPoints[i];
                    // The coefficient is each point's own x divided by the x span from the first
                    // point to the last. Example: first x 0, last x 10 and dy 5 give a point at x
                    // 4 the coefficient 0.4, so it moves up 2, and the last point moves up 5.
                    var coeff = kp.position.x / xDelta;
                    var value = new Vector3(0, dy * coeff, 0);
                    kp.position += value;
                    kp.leftControl += value;
                    kp.rightControl += value;
                }
            }
        }

        /// <summary>
        /// Appends, so the new point goes one unit past the current last point, in the direction
        /// leading from the second-to-last point to the last.
        /// </summary>
        public BezierPoint AddKeyPoint()
        {
            return AddKeyPointAt(keyPointsCount);
        }

        public BezierPoint AddKeyPointAt(int index)
        {
            BezierPoint bp = new BezierPoint();

            // With zero or one existing point, the new point stays at the origin with the default
            // handles.
            if (keyPointsCount != 0 && keyPointsCount != 1)
            {
                if (index == 0)
                {
                    // One unit beyond the first point, on the side away from the second. Example:
                    // points at (0,0,0) and (2,0,0) place the new one at (-1,0,0).
                    bp.position = (keyPoints[0].position - keyPoints[1].position).normalized + keyPoints[0].position;
                }
                else if (index == keyPointsCount)
                {
                    bp.position = (keyPoints[index - 1].position - keyPoints[index - 2].position).normalized + keyPoints[index - 1].position;
                }
                else
                {
                    // Inside the list, only the position is set: the point at parameter 0.5 on the
                    // segment between its new neighbours. The handles keep the BezierPoint
                    // defaults.
                    bp.position = GetPointOnCubicCurve(0.5f, keyPoints[index - 1], keyPoints[index]);
                }
            }

            keyPoints.Insert(index, bp);

            return bp;
        }

        /// <summary>
        /// Refuses only when fewer than two points exist, so a two-point curve can go down to a
        /// single point. An index out of range throws from List.RemoveAt.
        /// </summary>
        public bool RemoveKeyPointAt(int index)
        {
            if (keyPointsCount < 2)
            {
                return false;
            }
            keyPoints.RemoveAt(index);
            return true;
        }

        /// <summary>
        /// time is a fraction of the whole approximate length, not of the key point count.
        /// </summary>
        public Vector3 GetPoint(float time)
        {
            BezierPoint startPoint, endPoint;
            float timeRelativeToSegment;

            GetCubicSegment(time, out startPoint, out endPoint, out timeRelativeToSegment);

            return GetPointOnCubicCurve(timeRelativeToSegment, startPoint, endPoint);
        }

        public CurvePointTransform GetPointAndRotation2D(float time)
        {
            BezierPoint startPoint, endPoint;
            float timeRelativeToSegment;

            GetCubicSegment(time, out startPoint, out endPoint, out timeRelativeToSegment);

            var pointOnCurve = GetPointOnCubicCurve(timeRelativeToSegment, startPoint, endPoint);

            var tangentOnCurve = GetTangentOnCubicCurve(timeRelativeToSegment, startPoint.position, endPoint.position, startPoint.rightControl, endPoint.leftControl);

            // Turns about Z by the tangent's angle from the X axis, in degrees, and ignores the
            // tangent's z component. Example: a tangent of (0, 1, 0) gives 90 degrees.
            var rotate = Quaternion.AngleAxis(Mathf.Atan2(tangentOnCurve.y, tangentOnCurve.x) * 180.0f / Mathf.PI, Vector3.forward);

            return new CurvePointTransform(pointOnCurve, rotate);
        }

        /// <summary>
        /// Uses the same segment lookup as GetPoint, then hands the local time to the per-segment
        /// helper; the tangent, binormal and normal queries below follow the same pattern.
        /// </summary>
        public Quaternion GetRotation(float time, Vector3 up)
        {
            BezierPoint startPoint, endPoint;
            float timeRelativeToSegment;

            GetCubicSegment(time, out startPoint, out endPoint, out timeRelativeToSegment);

            return GetRotationOnCubicCurve(timeRelativeToSegment, up, startPoint, endPoint);
        }

        public Vector3 GetTangent(float time)
        {
            BezierPoint startPoint, endPoint;
            float timeRelativeToSegment;

            GetCubicSegment(time, out startPoint, out endPoint, out timeRelativeToSegment);

            return GetTangentOnCubicCurve(timeRelativeToSegment, startPoint, endPoint);
        }

        public Vector3 GetBinormal(float time, Vector3 up)
        {
            BezierPoint startPoint, endPoint;
            float timeRelativeToSegment;

            GetCubicSegment(time, out startPoint, out endPoint, out timeRelativeToSegment);

            return GetBinormalOnCubicCurve(timeRelativeToSegment, up, startPoint, endPoint);
        }

        public Vector3 GetNormal(float time, Vector3 up)
        {
            BezierPoint startPoint, endPoint;
            float timeRelativeToSegment;

            GetCubicSegment(time, out startPoint, out endPoint, out timeRelativeToSegment);

            return GetNormalOnCubicCurve(timeRelativeToSegment, up, startPoint, endPoint);
        }

        /// <summary>
        /// Shares sampling out evenly over the segments and adds one chord to each. Example: with
        /// 25 and three key points, each segment gets 25 / 2 + 1 = 13 chords. The division by
        /// keyPointsCount - 1 means at least two key points are required.
        /// </summary>
        public float GetApproximateLength()
        {
            float length = 0.0f;
            int s = sampling / (keyPointsCount - 1) + 1;

            for (int i = 0; i < keyPointsCount - 1; i++)
            {
                length += GetApproximateLengthOfCubicCurve(keyPoints[i], keyPoints[i + 1], s);
            }

            return length;
        }

        /// <summary>
        /// Returns where the curve's point at time / duration sits within the curve's vertical
        /// range, clamped to 0..1.
        /// </summary>
        public float Ease(float time, float duration, float overshootOrAmplitude, float period)
        {
            // Going by the code, startPoint holds the curve's point at time 1 and endPoint its
            // point at time 0.
            var startPoint = GetPoint(1.0f);
            var endPoint = GetPoint(0.0f);

            Vector3 diff;
            var t = time / duration;

            // Times outside the open interval map straight to the curve's ends without a segment
            // lookup.
            if (t > 0.0f && t < 1.0f)
                diff = GetPoint(t);
            else if (t <= 0.0f)
                diff = endPoint;
            else
                diff = startPoint;

            // Divides the point's y by the rise in y from time 0 to time 1. Example: for a curve
            // from (0,0) to (1,1), a point at y 0.4 gives 0.4.
            return Mathf.Clamp01(diff.y / (startPoint.y - endPoint.y));
        }

        /// <summary>
        /// Each segment's share p is its sampled length divided by the whole curve's sampled
        /// length. The first segment whose running total exceeds time is chosen, and time is
        /// rescaled within it. Example: with shares 0.75 and 0.25, time 0.9 picks the second
        /// segment with local time (0.9 - 0.75) / 0.25 = 0.6. The total length is recomputed on
        /// every call, so each query samples the whole curve twice.
        /// </summary>
        public void GetCubicSegment(float time, out BezierPoint startPoint, out BezierPoint endPoint, out float timeRelativeToSegment)
        {
            startPoint = null;
            endPoint = null;
            timeRelativeToSegment = 0.0f;

            float p = 0.0f;
            float total = 0.0f;

            float approximateLength = GetApproximateLength();

            // 值越大引起的误差越小，单越消耗性能。
            int s = sampling / (keyPointsCount - 1) + 1;

            for (int i = 0; i < keyPointsCount - 1; i++)
            {
                p = GetApproximateLengthOfCubicCurve(keyPoints[i], keyPoints[i + 1], s) / approximateLength;

                if (p + total > time)
                {
                    startPoint = keyPoints[i];
                    endPoint = keyPoints[i + 1];
                    break;
                }

                total += p;
            }

            // 如果 time 为 1.0f 则使用最后一个 CubicCurve
            if (endPoint == null)
            {
                startPoint = keyPoints[keyPointsCount - 2];
                endPoint = keyPoints[keyPointsCount - 1];
                total -= p;
            }

            // Nothing clamps a negative time, so it falls in the first segment with a negative
            // local time.
            timeRelativeToSegment = (time - total) / p;
        }

        /// <summary>
        /// Returns false and a NaN vector when the list is null, the index is out of range or the
        /// stored point is null, so callers can test either the flag or the NaN.
        /// </summary>
        public bool GetPointPositionAt(int index, out Vector3 position)
        {
            var keyPoints = _keyPoints;
            position = new Vector3(float.NaN, float.NaN, float.NaN);

            // ReSharper disable once PossibleNullReferenceException
            if (keyPoints != null)
            {
                var count = keyPoints.Count;
                if (count > 0 && index >= 0 && index < count)
                {
                    var point = keyPoints[index];
                    if (point != null)
                    {
                        position = point.position;
                        return true;
                    }
                }
            }

            return false;
        }

        public void Destroy()
        {
            // After this, queries that go through keyPoints throw, while GetPointPositionAt,
            // startPosition and endPosition handle the null list.
            _keyPoints = null;
        }
    }
}
